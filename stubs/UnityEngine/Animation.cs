// Stand-in for UnityEngine animation (Animator, AnimatorStateInfo, RuntimeAnimatorController, AnimatorOverrideController, Animation): parameters and the current state are kept, nothing is animated.
using System;
using System.Collections.Generic;
using System.Text;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object
    {
    }

    public class AnimatorOverrideController : RuntimeAnimatorController
    {
    }

    public struct AnimatorStateInfo
    {
        internal int fullPath;
        internal int shortName;
        internal float normalized;
        internal float stateLength;

        public int fullPathHash => fullPath;
        public int shortNameHash => shortName;
        public int nameHash => fullPath;
        public float normalizedTime => normalized;
        public float length => stateLength;
        public bool IsName(string name)
        {
            int hash = Animator.StringToHash(name);
            return hash == fullPath || hash == shortName;
        }
    }

    public class Animator : Behaviour
    {
        // Each state lasts this many seconds (no clips are loaded), so normalizedTime reaches 1 after one second at speed 1.
        const float StateLength = 1f;

        // Parameters (float, int, bool; a trigger is a bool that stays set) and each layer's current state, by hash and index.
        Dictionary<int, object> parameters = new Dictionary<int, object>();
        Dictionary<int, State> layers = new Dictionary<int, State>();

        // A copy made by Instantiate starts with its own copies of its original's parameters and states.
        void Own()
        {
            if (!ClaimState()) return;
            parameters = new Dictionary<int, object>(parameters);
            layers = new Dictionary<int, State>(layers);
        }

        T Get<T>(int id) { Own(); return parameters.TryGetValue(id, out object value) && value is T t ? t : default; }
        void Set(int id, object value) { Own(); parameters[id] = value; }

        class State
        {
            public int fullPathHash, shortNameHash;
            public float enteredAt, startNormalizedTime;
        }

        public RuntimeAnimatorController runtimeAnimatorController { get; set; }
        public float speed { get; set; } = 1f;

        // Unity hashes names with CRC-32 of their UTF-8 bytes.
        public static int StringToHash(string name)
        {
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in Encoding.UTF8.GetBytes(name ?? ""))
            {
                crc ^= b;
                for (int k = 0; k < 8; k++)
                    crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320u : crc >> 1;
            }
            return unchecked((int)~crc);
        }

        public void SetTrigger(string name) => SetTrigger(StringToHash(name));
        public void SetTrigger(int id) => Set(id, true);
        public void ResetTrigger(string name) => ResetTrigger(StringToHash(name));
        public void ResetTrigger(int id) => Set(id, false);

        public void SetBool(string name, bool value) => SetBool(StringToHash(name), value);
        public void SetBool(int id, bool value) => Set(id, value);
        public bool GetBool(string name) => GetBool(StringToHash(name));
        public bool GetBool(int id) => Get<bool>(id);

        public void SetInteger(string name, int value) => SetInteger(StringToHash(name), value);
        public void SetInteger(int id, int value) => Set(id, value);

        public void SetFloat(string name, float value) => SetFloat(StringToHash(name), value);
        public void SetFloat(int id, float value) => Set(id, value);

        // Nothing is blended, so a layer's weight has no effect.
        public void SetLayerWeight(int layerIndex, float weight) { }

        // A state name may be "Layer.state" or just "state" (then taken to be on "Base Layer").
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            string fullPath = stateName.Contains(".") ? stateName : "Base Layer." + stateName;
            string shortName = stateName.Substring(stateName.LastIndexOf('.') + 1);
            Enter(StringToHash(fullPath), StringToHash(shortName), layer, normalizedTime);
        }

        void Enter(int fullPathHash, int shortNameHash, int layer, float normalizedTime)
        {
            Own();
            layers[layer < 0 ? 0 : layer] = new State
            {
                fullPathHash = fullPathHash,
                shortNameHash = shortNameHash,
                enteredAt = Time.time,
                startNormalizedTime = float.IsNegativeInfinity(normalizedTime) ? 0f : normalizedTime
            };
        }

        // Until Play names a state, each layer is in its unnamed default state, entered when the Animator was added.
        readonly float addedAt = Time.time;

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            Own();
            if (!layers.TryGetValue(layerIndex, out State state))
                state = new State { enteredAt = addedAt };
            return new AnimatorStateInfo
            {
                fullPath = state.fullPathHash,
                shortName = state.shortNameHash,
                normalized = state.startNormalizedTime + (Time.time - state.enteredAt) * speed / StateLength,
                stateLength = StateLength
            };
        }
    }

    public class Animation : Behaviour
    {
        public bool isPlaying { get; private set; }

        public bool Play() { isPlaying = true; return true; }
        public void Stop() { isPlaying = false; }
    }
}
