/*
 * Sets up number 14 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_14 : Number
{
    void Awake()
    {

        SetInfoNumber("14", 14, 4, 4);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
