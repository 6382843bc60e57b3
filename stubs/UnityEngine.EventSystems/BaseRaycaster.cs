// Stand-in for Unity's UnityEngine.EventSystems.BaseRaycaster, the base of the raycasters an EventSystem asks.
using System.Collections.Generic;

namespace UnityEngine.EventSystems
{
    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract Camera eventCamera { get; }

        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }
}
