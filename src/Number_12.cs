/*
 * Sets up number 12 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_12 : Number
{
    void Awake()
    {

        SetInfoNumber("12", 12, 4, 3);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
