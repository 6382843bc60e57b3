/*
 * Sets up number 10 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_10 : Number
{
    void Awake()
    {

        SetInfoNumber("10", 10, 4, 3);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
