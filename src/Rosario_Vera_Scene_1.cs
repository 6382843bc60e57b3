/*
 * Empty component with no members; attaching it adds no behaviour.
 */
using UnityEngine;

public class Rosario_Vera_Scene_1 : MonoBehaviour {}
