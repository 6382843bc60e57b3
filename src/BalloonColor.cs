/*
 * Supplies the palette of balloon colors, each pairing a display name and a lowercase slug with a
 * Unity color, and shuffles a palette in place. Each getter call builds a fresh array, so a caller
 * can reorder what it gets without affecting later calls.
 */
using UnityEngine;
using System;

public class BalloonColor {

  public Color color;
  public string slugColor;
  public string originalName;

  public BalloonColor(string n, string s, Color c){
    color = c;
    slugColor = s;
    originalName = n;
  }

  /// <summary>
  /// Returns six colors; only the sixth depends on the mode, which swaps the purple entry for its
  /// CX-named variant with the same RGB value.
  /// </summary>
  public static BalloonColor[] GetColors(){
    if (DataController.instance.IsCxMode()) {
      BalloonColor[] colorOptions = new BalloonColor[]{
        new BalloonColor("Yellow", "yellow", new Color32(241, 195, 0, 255)),
        new BalloonColor("Blue", "blue", new Color32(76, 145, 255, 255)),
        new BalloonColor("Red", "red", new Color32(255, 0, 0, 255)),
        new BalloonColor("Orange", "orange", new Color32(255, 117, 20, 255)),
        new BalloonColor("Green", "green", new Color32(22, 204, 144, 255)),
        new BalloonColor("Purple_CX", "purple_cx", new Color32(211, 108, 255, 255))
      };

      return colorOptions;
    } else {
      BalloonColor[] colorOptions = new BalloonColor[]{
        new BalloonColor("Yellow", "yellow", new Color32(241, 195, 0, 255)),
        new BalloonColor("Blue", "blue", new Color32(76, 145, 255, 255)),
        new BalloonColor("Red", "red", new Color32(255, 0, 0, 255)),
        new BalloonColor("Orange", "orange", new Color32(255, 117, 20, 255)),
        new BalloonColor("Green", "green", new Color32(22, 204, 144, 255)),
        new BalloonColor("Purple", "purple", new Color32(211, 108, 255, 255))
      };

      return colorOptions;
    }
  }

  /// <summary>
  /// Returns a three-entry palette of blue, red and yellow, in that order.
  /// </summary>
  public static BalloonColor[] GetColorsBlueRedOnly() {
    BalloonColor[] colorOptions = new BalloonColor[]{
      new BalloonColor("Blue", "blue", new Color32(76, 145, 255, 255)),
      new BalloonColor("Red", "red", new Color32(255, 0, 0, 255)),
      new BalloonColor("Yellow", "yellow", new Color32(241, 195, 0, 255))
    };

    return colorOptions;
  }

  /// <summary>
  /// Reorders the caller's array in place by swapping each position with a randomly drawn index, so
  /// the entries and length stay the same.
  /// </summary>
  public static void DisorderBalloonColorOptions(BalloonColor[] options) {
    for( int i = 0; i < options.Length; i++ ){
      int auxIndex = UnityEngine.Random.Range(0, options.Length - 1);
      BalloonColor aux = options[i];
      options[i] = options[auxIndex];
      options[auxIndex] = aux;
    }
  }
}
