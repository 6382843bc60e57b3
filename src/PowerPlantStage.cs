/*
 * Groups one round's data: level number, environment prefab name, drop target offset in layout
 * units, and the icons and plants it offers.
 */
using UnityEngine;

[System.Serializable]
public class PowerPlantStage
{
  public int level;
  public string enviroment;
  public Vector2 dropTargetPosition;
  public EnergyIcon[] icons;
  public EnergyPlant[] plants;

  public PowerPlantStage(
    int _level,
    string _enviroment,
    Vector2 _dropTargetPosition,
    EnergyIcon[] _icons,
    EnergyPlant[] _plants)
  {
    this.level = _level;
    this.enviroment = _enviroment;
    this.icons = _icons;
    this.plants = _plants;
    this.dropTargetPosition = _dropTargetPosition;
  }
}
