/*
 * Simulates a springy gun tip and aims the gun head at it. FixedUpdate steps the tip point with
 * damping, pulls it toward its rest spot on this object and toward an optional target, then keeps
 * it within maxDef of rest. LateUpdate turns the head toward the simulated tip and stretches the
 * ray to reach the target. Shot starts the animator and waits for OnGunAnimationFinish before
 * turning on the ray and laser sound. Shake knocks the tip aside unless the last shot was valid.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace LIN_VIS_Capture_Final_Syllable_1
{ 
public class Gun : MonoBehaviour
    {

public Transform neckTransform;
        public Transform headTransform;
        public Transform tipTransform;
        public Transform ray;
        public Button buttonLeft;
        public Button buttonRight;

        public float damping = .01f;
        public float stiffness = .8f;
        private Vector3 basePos;
        private Vector3 basePos2;
        private float l0;
        private float l1;
        public Transform target;
        public float targetStiffness = .2f;
        private Vector3 X;
        private Vector3 V;
        private Vector3 X2;
        private Vector3 V2;
        private Vector3 lX;
        private Vector3 lX2;
        public float maxDef = .2f;
        private Vector3 tg1;
        private Vector3 tg2;
        public float stabilization = .1f;
        public Animator gunAnimator;
        bool playingAnimation;
        public AudioSource shotSound;
        public AudioSource breakSound;
        public AudioSource laserSound;
        bool validAnim;

public void OnGunAnimationFinish()
        {
            playingAnimation = false;
        }
        public void StopShot()
        {
            gunAnimator.SetInteger("state", 0);
            ray.gameObject.SetActive(false);
            laserSound.Stop();
        }

void Start()
        {
            l0 = (headTransform.position - neckTransform.position).magnitude;
            l1 = (headTransform.position - tipTransform.position).magnitude;

            // Rest positions are stored in this object's local space, so Sim can rebuild world
            // targets that follow the gun as it moves.
            basePos = transform.worldToLocalMatrix.MultiplyPoint(headTransform.position);
            basePos2 = transform.worldToLocalMatrix.MultiplyPoint(tipTransform.position);

            X = headTransform.position;
            X2 = tipTransform.position;

            tg1 = transform.TransformPoint(basePos);
            tg2 = transform.TransformPoint(basePos2);
        }

void Sim(float dt)
        {
            V *= (1 - damping);
            V2 *= (1 - damping);

            Vector3 nX = X + V * dt;
            Vector3 nX2 = X2 + V2 * dt;

            tg1 = transform.TransformPoint(basePos);
            tg2 = transform.TransformPoint(basePos2);

            // Four relaxation passes: with stiffness .8, each pass removes 80% of the tip's offset
            // from rest before the target pull is added.
            for (int i = 0; i < 4; i++)
            {
                nX2 += (tg2 - nX2) * stiffness;
                if (target)
                {
                    nX2 += (target.position - nX2) * targetStiffness;
                }
                Vector3 d = (tg2 - nX2);
                // Clamp: if the offset is .5 and maxDef is .2, the step adds .6 of d, which leaves
                // an offset of exactly .2.
                if (d.magnitude > maxDef)
                {
                    nX2 += (d * (d.magnitude - maxDef) / d.magnitude);
                }
            }

            // Velocity comes from the change in position, so the pulls and the clamp carry into
            // the next step's motion.
            V = (nX - X) / dt;
            X = nX;
            V2 = (nX2 - X2) / dt;
            X2 = nX2;


            // Local copies let LateUpdate re-project the tip through this frame's transform.
            lX = transform.worldToLocalMatrix.MultiplyPoint(X);
            lX2 = transform.worldToLocalMatrix.MultiplyPoint(X2);

        }

void FixedUpdate()
        {
            Sim(Time.deltaTime);
        }

void LateUpdate()
        {
            if (headTransform == null) return;
            if (ray == null) return;

            var rot = headTransform.rotation;
            headTransform.LookAt(transform.TransformPoint(lX2), transform.up);
            // Blending back toward the saved rotation keeps that share of the old heading; .1
            // keeps 10%.
            headTransform.rotation = Quaternion.Lerp(headTransform.rotation, rot, stabilization);

            if (target)
            {
                ray.transform.LookAt(target);
                // The z scale is half the local distance from the ray to the target, so 4 units
                // gives 2.
                ray.transform.localScale = new Vector3(1, 1, (ray.transform.parent.worldToLocalMatrix.MultiplyPoint(target.transform.position) - ray.transform.localPosition).magnitude * .5f);
            }
 }

        void Update()
        {

        }

public void Shake()
        {
            if (validAnim) return;
            // A random direction, up to .3 units.
            X2 += Random.rotation * Vector3.up * Random.value * .3f;
            shotSound.Stop();
            breakSound.Play();
        }

public IEnumerator Shot(bool valid)
        {
            validAnim = valid;
            playingAnimation = true;
            // 1 marks a valid shot and 2 an invalid one; StopShot resets it to 0.
            gunAnimator.SetInteger("state", valid ? 1 : 2);
            shotSound.Play();

            while (playingAnimation)
            {
                yield return null;
            }

            if (valid)
            {
                ray.gameObject.SetActive(true);
                laserSound.Play();
            }
        }
    }

}
