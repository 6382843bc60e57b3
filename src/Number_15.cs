/*
 * Sets up number 15 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_15 : Number
{
    void Awake()
    {

        SetInfoNumber("15", 15, 4, 4);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
