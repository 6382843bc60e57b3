/*
 * Sets up number 5, raises it 0.6, and checks counting every frame.
 */
using UnityEngine;

public class Number_5 : Number
{

    void Awake()
    {

        SetInfoNumber("5", 5, 3, 2);

        IncrementYPosition(0.6f);

    }

    void Update()
    {
        CheckStatusCounting();
    }
}
