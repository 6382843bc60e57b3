/*
 * Sets up number 16 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_16 : Number
{
    void Awake()
    {

        SetInfoNumber("16", 16, 4, 4);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
