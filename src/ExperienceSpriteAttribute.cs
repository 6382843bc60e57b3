/*
 * Property attribute that carries no data.
 */
using UnityEngine;

public class ExperienceSpriteAttribute : PropertyAttribute
{

}
