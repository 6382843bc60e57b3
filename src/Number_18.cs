/*
 * Sets up number 18 on wake and checks counting status every frame.
 */
using UnityEngine;

public class Number_18 : Number
{
    void Awake()
    {

        SetInfoNumber("18", 18, 5, 4);

    }

    void Update()
    {
        CheckStatusCounting();
    }

}
