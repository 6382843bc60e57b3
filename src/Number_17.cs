/*
 * Sets up number 17 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_17 : Number
{
    void Awake()
    {

        SetInfoNumber("17", 17, 5, 4);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
