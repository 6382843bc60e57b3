/*
 * Sets up number 0, also assigning number directly, and checks counting every frame.
 */
using UnityEngine;

public class Number_0 : Number
{
    void Awake()
    {
        SetInfoNumber("0", 0, 1, 1);
        this.number = 0;
    }

    void Update()
    {
        CheckStatusCounting();
    }
}
