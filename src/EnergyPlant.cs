/*
 * Describes one power-plant choice with its asset ids, the points it adds to the score and how the
 * grading treats it.
 */
using System;

[Serializable]
public class EnergyPlant
{
  public string idRaw;
  public string id;
  public EnergyPlant.energyType type;
  public float points;

  public EnergyPlant(string _id, float _points, EnergyPlant.energyType _type)
  {
    this.idRaw = _id;
    this.id = "energy_plant_" + _id + "_1";
    this.points = _points;
    this.type = _type;
  }

  public enum energyType
  {
    none,
    ideal,
    acceptable,
  }
}
