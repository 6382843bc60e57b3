/*
 * Fills an underwater scene with wandering animals once, at Start. Start sets up a VFS, loads six
 * prefabs and calls one create method per species, each of which spawns the configured count at
 * random spots and gives every instance a RandomMovement paired with a RotateTowards. A species
 * whose prefab fails to load is skipped and its instance array is left as it was. All spawn points
 * and movement bounds are offset by basePosition.
 */
using System;
using UnityEngine;

namespace UnderwaterAnimationsStudy
{
    public class UnderwaterAnimals : MonoBehaviour
    {
        /// <summary>
        /// Spawn counts per species; dolphins has no default, so none spawn unless it is set.
        /// </summary>
        public int sharks = 1;
        public int turtles = 1;
        public int crabs = 1;
        public int fishes = 8;
        public int octopuses = 1;

        /// <summary>
        /// Minimum and maximum spawn height before basePosition is added; crabs ignore it.
        /// </summary>
        public float[] animalsYRange = {0, 4};

        public int dolphins;

        /// <summary>
        /// Loaded in Start and null when the lookup fails, which makes the matching create method
        /// return early.
        /// </summary>
        GameObject sharkPrefab;
        GameObject turtlePrefab;
        GameObject fishPrefab;
        GameObject dolphinPrefab;
        GameObject crabPrefab;
        GameObject octopusPrefab;

        /// <summary>
        /// Each array is replaced with a new one sized to its count when that species is created.
        /// </summary>
        public GameObject[] sharkInstances;
        public GameObject[] turtlesInstances;
        public GameObject[] dolphinsInstances;
        public GameObject[] crabsInstances;
        public GameObject[] fishesInstances;
        public GameObject[] octopusesInstances;

        /// <summary>
        /// Only x and z are read, as magnitudes that GetAnimalPosition gives a random sign.
        /// </summary>
        public Vector3 minPositionRange;
        public Vector3 maxPositionRange;
        public Transform parent;
        public Vector3 basePosition;

        /// <summary>
        /// Only octopuses change in night mode, taking octopusNightColor.
        /// </summary>
        public bool nightMode;     
        public Color octopusNightColor;

        private VFS vfs;

        private void Start()
        {
            vfs = new VFS();

            // With an asset bundle manager, assets come from bundles: a folder named by the
            // upper-cased language is added before the root folder; otherwise a fixed local folder
            // is used.
            if (ABManager.GetInstance() != null)
            {
                vfs.useAB = true;
                vfs.AddLocation("/" + DataController.lang.ToString().ToUpper() + "/");
                vfs.AddLocation("/");
            }
            else
            {
                vfs.AddLocation("AssetBundle/Objects/");
            }

            sharkPrefab = vfs.Get<GameObject>("shark", true);
            turtlePrefab = vfs.Get<GameObject>("turtle", true);
            fishPrefab = vfs.Get<GameObject>("fish", true);
            dolphinPrefab = vfs.Get<GameObject>("dolphin", true);
            crabPrefab = vfs.Get<GameObject>("crab", true);
            octopusPrefab = vfs.Get<GameObject>("octopus", true);

            // Runs only after every prefab lookup, since each create method checks its prefab for
            // null.
            CreateMarineAnimals();
        }

        private void CreateMarineAnimals()
        {
            CreateSharks();
            CreateTurtles();
            CreateFishes();
            CreateDolphins();
            CreateOctopuses();
            CreateCrabs();
        }

        private void CreateSharks()
        {
            if (sharkPrefab == null)
                return;

            // Array length follows the count, so a count of 0 gives an empty array.
            sharkInstances = new GameObject[this.sharks];

            for(int i = 0; i < this.sharks; i++)
            {
                Vector3 randomPosition = GetAnimalPosition();
                // Random.Range with ints excludes the maximum, so the yaw is a whole degree from 0
                // to 359.
                Quaternion randomRotation = Quaternion.Euler(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0));

                GameObject shark = Instantiate(sharkPrefab, randomPosition, randomRotation, parent) as GameObject;
                // Scale is set after spawning, overriding the prefab's own scale.
                shark.transform.localScale = new Vector3(2f, 2f, 2f);

                RandomMovement movement = shark.AddComponent<RandomMovement>() as RandomMovement;
                movement.minDuration = 8f;
                movement.maxDuration = 16f;
                // The wander box spans ±30 on x and z and 1 to 6 on y around basePosition, apart
                // from the spawn range, so an animal spawned outside it can head back in.
                movement.minRange = new Vector3(-30f, 1f, -30f) + this.basePosition;
                movement.maxRange = new Vector3(30f, 6f, 30f) + this.basePosition;
                movement.rotates = true;


                RotateTowards rotateScript = shark.AddComponent<RotateTowards>() as RotateTowards;
                rotateScript.speed = 1f;

                // Links the two added components so the movement can use this rotation script.
                movement.rotateScr = rotateScript;

                this.sharkInstances[i] = shark;
            }
        }

        private void CreateTurtles()
        {
            if (turtlePrefab == null)
                return;

            turtlesInstances = new GameObject[this.turtles];

            for(int i = 0; i < this.turtles; i++)
            {
                Vector3 randomPosition = GetAnimalPosition();
                Quaternion randomRotation = Quaternion.Euler(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0));

                GameObject turtle = Instantiate(turtlePrefab, randomPosition, randomRotation, this.parent) as GameObject;
                turtle.transform.localScale = new Vector3(2f, 2f, 2f);

                RandomMovement movement = turtle.AddComponent<RandomMovement>() as RandomMovement;
                // Turtles take longer moves, 12 to 30 seconds, and turn at twice the sharks'
                // speed.
                movement.minDuration = 12f;
                movement.maxDuration = 30f;
                movement.minRange = new Vector3(-30f, 1f, -30f) + this.basePosition;
                movement.maxRange = new Vector3(30f, 6f, 30f) + this.basePosition;
                movement.rotates = true;

                RotateTowards rotateScript = turtle.AddComponent<RotateTowards>() as RotateTowards;
                rotateScript.speed = 2f;

                movement.rotateScr = rotateScript;

                this.turtlesInstances[i] = turtle;
            }
        }

        private void CreateFishes()
        {
            if (fishPrefab == null)
                return;

            fishesInstances = new GameObject[this.fishes];

            for(int i = 0; i < this.fishes; i++)
            {
                Vector3 randomPosition = GetAnimalPosition();
                Quaternion randomRotation = Quaternion.Euler(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0));

                GameObject fish = Instantiate(fishPrefab, randomPosition, randomRotation, this.parent) as GameObject;
                fish.transform.localScale = new Vector3(2f, 2f, 2f);

                RandomMovement movement = fish.AddComponent<RandomMovement>() as RandomMovement;
                // Fish use the shared wander box with moves of 12 to 20 seconds.
                movement.minDuration = 12f;
                movement.maxDuration = 20f;
                movement.minRange = new Vector3(-30f, 1f, -30f) + this.basePosition;
                movement.maxRange = new Vector3(30f, 6f, 30f) + this.basePosition;
                movement.rotates = true;

                RotateTowards rotateScript = fish.AddComponent<RotateTowards>() as RotateTowards;
                rotateScript.speed = 1f;

                movement.rotateScr = rotateScript;

                this.fishesInstances[i] = fish;
            }
        }

        private void CreateDolphins()
        {
            if (dolphinPrefab == null)
                return;

            dolphinsInstances = new GameObject[this.dolphins];

            for(int i = 0; i < this.dolphins; i++)
            {
                Vector3 randomPosition = GetAnimalPosition();
                Quaternion randomRotation = Quaternion.Euler(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0));

                GameObject dolphin = Instantiate(dolphinPrefab, randomPosition, randomRotation, this.parent) as GameObject;
                // Dolphins keep scale 1, half the size used for sharks, turtles, fish and
                // octopuses.
                dolphin.transform.localScale = new Vector3(1f, 1f, 1f);

                RandomMovement movement = dolphin.AddComponent<RandomMovement>() as RandomMovement;
                movement.minDuration = 8f;
                movement.maxDuration = 16f;
                movement.minRange = new Vector3(-30f, 1f, -30f) + this.basePosition;
                movement.maxRange = new Vector3(30f, 6f, 30f) + this.basePosition;
                movement.rotates = true;


                RotateTowards rotateScript = dolphin.AddComponent<RotateTowards>() as RotateTowards;
                rotateScript.speed = 1f;

                movement.rotateScr = rotateScript;

                this.dolphinsInstances[i] = dolphin;
            }
        }

        private void CreateOctopuses()
        {
            if (octopusPrefab == null)
                return;

            octopusesInstances = new GameObject[this.octopuses];

            for(int i = 0; i < this.octopuses; i++)
            {
                Vector3 randomPosition = GetAnimalPosition();
                Quaternion randomRotation = Quaternion.Euler(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0));

                GameObject octopus = Instantiate(octopusPrefab, randomPosition, randomRotation, this.parent) as GameObject;
                octopus.transform.localScale = new Vector3(2f, 2f, 2f);

                RandomMovement movement = octopus.AddComponent<RandomMovement>() as RandomMovement;
                movement.minDuration = 8f;
                movement.maxDuration = 16f;
                movement.minRange = new Vector3(-30f, 1f, -30f) + this.basePosition;
                movement.maxRange = new Vector3(30f, 6f, 30f) + this.basePosition;
                movement.rotates = true;


                RotateTowards rotateScript = octopus.AddComponent<RotateTowards>() as RotateTowards;
                rotateScript.speed = 1f;

                movement.rotateScr = rotateScript;

                var anim = octopus.GetComponentInChildren<Animator>();
                // Sets the animator's id parameter to 1 before firing go, so the go trigger runs
                // with that id.
                anim.SetInteger("id", 1);
                anim.SetTrigger("go");

                Transform octopusTransform = octopus.transform;

                if (this.nightMode)
                {
                    Debug.Log("Setting Color to Octopus");
                    // Get the skin mesh renderer and change color
                    octopusTransform.GetComponentInChildren<SkinnedMeshRenderer>().material.color = octopusNightColor;
                }

                octopusesInstances[i] = octopus;
            }
        }

        private void CreateCrabs()
        {
            if (crabPrefab == null)
                return;

            crabsInstances = new GameObject[this.crabs];
            // Fixed crab height so they stay at one level instead of using animalsYRange.
            float crabsYPosition = -1.2f;

            for (int i = 0; i < this.crabs; i++)
            {
                Vector3 randomPosition = GetAnimalPosition();
                // Replaces the random height with the crab level, still offset by basePosition.y.
                randomPosition.y = crabsYPosition + this.basePosition.y;

                Quaternion randomRotation = Quaternion.Euler(new Vector3(0f, UnityEngine.Random.Range(0, 360), 0));

                GameObject crab = Instantiate(crabPrefab, randomPosition, randomRotation, parent) as GameObject;
                crab.transform.localScale = new Vector3(1f, 1f, 1f);

                RandomMovement movement = crab.AddComponent<RandomMovement>() as RandomMovement;
                movement.minDuration = 16f;
                movement.maxDuration = 24f;
                // Equal y in both bounds keeps crabs in a flat 40 by 40 area, smaller than the ±30
                // box of the swimmers.
                movement.minRange = new Vector3(-20f, crabsYPosition, -20f) + this.basePosition;
                movement.maxRange = new Vector3(20f, crabsYPosition, 20f) + this.basePosition;
                movement.rotates = true;
                // Only crabs animate speed, between 0.25 and 1, with the SMOOTHERSEP lerp type,
                // and the movement is given their Animator.
                movement.animateSpeed = true;
                movement.minSpeed = 0.25f;
                movement.maxSpeed = 1f;
                movement.movementType = LERP_TYPE.SMOOTHERSEP;

                RotateTowards rotateScript = crab.AddComponent<RotateTowards>() as RotateTowards;
                rotateScript.speed = 1f;

                movement.rotateScr = rotateScript;


                var anim = crab.GetComponentInChildren<Animator>();
                anim.SetTrigger("go");

                movement.animator = anim;
                // Turns the animated child 90 degrees about Y relative to the root that
                // RandomMovement moves.
                anim.gameObject.transform.localRotation = Quaternion.Euler(new Vector3(0f, 90, 0f));

                crabsInstances[i] = crab;
            }
        }

        private Vector3 GetAnimalPosition()
        {
            // Picks a size from the min–max band and then a random sign, so with x from 5 to 10
            // the result lies in 5 to 10 or −10 to −5 and never near the center line.
            float randomX = UnityEngine.Random.Range(this.minPositionRange.x, this.maxPositionRange.x) * ((UnityEngine.Random.Range(0f, 1f) > 0.5f) ? 1 : -1);
            float randomY = UnityEngine.Random.Range(this.animalsYRange[0], this.animalsYRange[1]);
            float randomZ = UnityEngine.Random.Range(this.minPositionRange.z, this.maxPositionRange.z) * ((UnityEngine.Random.Range(0f, 1f) > 0.5f) ? 1 : -1);

            // basePosition is added last, so the same ranges work for a scene placed anywhere.
            return new Vector3(randomX, randomY, randomZ) + this.basePosition;
        }
    }
}
