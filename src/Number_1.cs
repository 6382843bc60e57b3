/*
 * Sets up number 1, raises it 0.6, and checks counting every frame.
 */
using UnityEngine;

public class Number_1 : Number
{

    void Awake()
    {

        SetInfoNumber("1", 1, 1, 1);

        IncrementYPosition(0.6f);

    }

    void Update()
    {
        CheckStatusCounting();
    }
}
