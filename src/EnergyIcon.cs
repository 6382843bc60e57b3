/*
 * Holds one energy source's asset ids and possible power levels; it remembers the last level drawn
 * by GetPower, which is 0 before any draw.
 */
using UnityEngine;

[System.Serializable]
public class EnergyIcon
{
  public string idRaw;
  public string id;
  public int[] power;
  private int lastPower;

  public EnergyIcon(string _id, int[] _power)
  {
    this.idRaw = _id;
    this.id = "energy_source_" + _id;
    this.power = _power;
  }

  public int GetPower()
  {
    this.lastPower = this.power[Random.Range(0, this.power.Length)];
    return this.lastPower;
  }

  public int GetLastPower() => this.lastPower;

  /// <summary>
  /// Maps levels 0 to 5 to names; for example, level 4 gives "high".
  /// </summary>
  public string GetPowerName()
  {
    return new string[6]
    {
      "null",
      "very_low",
      "low",
      "moderate",
      "high",
      "very_high"
    }[this.lastPower];
  }
}
