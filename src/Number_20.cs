/*
 * Sets up number 20 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_20 : Number
{
    void Awake()
    {

        SetInfoNumber("20", 20, 5, 4);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
