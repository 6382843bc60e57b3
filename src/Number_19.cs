/*
 * Sets up number 19 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_19 : Number
{
    void Awake()
    {

        SetInfoNumber("19", 19, 5, 4);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
