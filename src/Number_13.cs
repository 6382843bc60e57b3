/*
 * Sets up number 13 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_13 : Number
{
    void Awake()
    {

        SetInfoNumber("13", 13, 4, 4);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
