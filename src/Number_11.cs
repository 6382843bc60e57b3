/*
 * Sets up number 11 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_11 : Number
{
    void Awake()
    {

        SetInfoNumber("11", 11, 4, 3);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
