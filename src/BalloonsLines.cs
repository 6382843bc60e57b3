/*
 * Lays out a challenge's balloons in two rows in front of the camera and decides which balloons
 * count as correct and what type and color each one gets. PrepareBalloonsLines runs first: it
 * splits the balloon count between the rows, sizes the balloons from the visible width and passes
 * the box its dimensions. AddBalloonsLines then draws the target positions and fills both rows.
 * The running counter count numbers balloons from 1 across both rows. The challenge object
 * supplies the count, the correct type and color, the alternative types and the palette for random
 * colors.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class BalloonsLines : MonoBehaviour {

  private float SCALE_BALLOON, aux, pos, y, z;
  private int higherNumBalloons, nl1, nl2, count, correctPosition, correctPositionTwo;
  private string pathBalloon = "Prefabs/Challenges/C6/Balloon",
                 pathBalloonNormal = "Prefabs/Challenges/C6/BalloonNormal",
                 typeBallon;
  private BalloonColor lastBalloonColor;
  private BalloonColor typeColor;
  public string typeBox;
  public Challenge_MAT_VIS_1_Balloons challenge;
  private float BOX_WIDTH;

  private List<GameObject> balloonsCreated;
  /// <summary>
  /// The flag is static, so after one instance recolors a balloon, later calls on any instance do
  /// nothing while the flag stays set.
  /// </summary>
  private static bool doneExtraBallonColorLv4 = false;

  public void PrepareBalloonsLines(int lv, int bT, BalloonsBox box){
    // Halving the count picks the row sizes: 5 balloons give rows of 3 and 2, 7 give 4 and 3, and
    // any other count gives 5 and 4. A coin flip then decides which row gets the larger share.
    aux = challenge.NUM_BALLOONS / 2.0f;
    if(aux == 2.5f){
      higherNumBalloons = 3; nl1 = 3; nl2 = 2;
    }else if(aux == 3.5f){
      higherNumBalloons = 4; nl1 = 4; nl2 = 3;
    }else{
      higherNumBalloons = 5; nl1 = 5; nl2 = 4;
    }
    int random = UnityEngine.Random.Range(0,2);
    if(random == 1){
      random = nl1;
      nl1 = nl2;
      nl2 = random;
    }
    float z = 0;
    float widthPerspective;
    Camera camera = GameObject.Find("CameraChallenge63D").GetComponent<Camera>();
    z = camera.farClipPlane * 80.0f / 100.0f;
    float heightPerspective = 2.0f * z * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
    widthPerspective = heightPerspective * camera.aspect;
    // This uses the same formula as BalloonsBox.SetBoxPositionRespectCamera: 90% of the visible
    // width at 80% of the far clip distance.
    BOX_WIDTH = widthPerspective * 90.0f / 100.0f;

    // A balloon gets 25% (level 1) or 22.5% (levels 2 to 4) of a slot in the fuller row. With
    // BOX_WIDTH 147.8 and 3 balloons in that row, level 1 gives 147.8·0.9/3·0.25, about 11.1.
    SCALE_BALLOON = GetScaleBalloonInLine(lv, (BOX_WIDTH * 0.9f) / higherNumBalloons);
    box.SetDimensBox(BOX_WIDTH, SCALE_BALLOON);
    if(typeBox.Equals("BOX"))
      box.SetBalloonsBox();
  }

  public void AddBalloonsLines(int lv, int bT, BalloonsBox box){
    count = 0;
    // Positions must be drawn after count is reset and before any balloon is placed, because
    // PutBalloon compares them with count.
    SetPositionCorrectBalloon();
    for(int i = 1; i <= 2; i++){
      switch(i){
        case 1: aux = nl1; break;
        case 2: aux = nl2; break;
      }
      AddBalloonLine(lv, i, box, (int) aux);
    }
  }

  /// <summary>
  /// The offset bc moves row 1 down and toward the camera and row 2 up and away by the same amount;
  /// a level outside 1 to 4 leaves bc at 0. Each slot is box.BW/nBL wide and pos starts at the
  /// center of the first slot. For example, a width of 147.8 with 3 balloons gives slots of about
  /// 49.3 centered at -49.3, 0 and 49.3.
  /// </summary>
  public void AddBalloonLine(int lv, int nL, BalloonsBox box, int nBL){
    float bc = 0f;
    switch(lv){
      case 1: bc = BOX_WIDTH / 8.0f; break;
      case 2: bc = BOX_WIDTH / 8.0f / 1.33f; break;
      case 3: bc = BOX_WIDTH / 8.0f / 1.33f; break;
      case 4: bc = BOX_WIDTH / 8.0f / 2.0f; break;
    }
    if(typeBox.Equals("LINES"))
      bc += 0.5f;
    switch (nL) {
      case 1:
        y = box.balloons.transform.position.y - bc;
        z = box.balloons.transform.position.z - bc;
        break;
      case 2:
        y = box.balloons.transform.position.y + bc;
        z = box.balloons.transform.position.z + bc;
        break;
    }
    // -bc, +bc, se desplaza las lineas de los globos

    float sOB = box.BW / nBL; //size of the balloon
    pos = (sOB / 2.0f) - (box.BW / 2.0f);
    GameObject For_balloonsLine = null;
    if(typeBox.Equals("LINES"))
      For_balloonsLine = box.GetBalloonsBoxes(BOX_WIDTH, SCALE_BALLOON, new Vector3(0, y, z));
    for(int i = 1; i <= nBL; i++){
      count++;
      if(typeBox.Equals("LINES"))
        PutBalloon(lv, null, For_balloonsLine, sOB);
      else if(typeBox.Equals("BOX"))
        PutBalloon(lv, box, null, sOB);
    }
  }

  /// <summary>
  /// The balloon at correctPosition is always marked correct. At correctPositionTwo the result
  /// depends on the level: level 2 adds a second correct Normal-type balloon in the correct color.
  /// Level 3 adds a correct-type balloon marked correct that gets the correct color only half the
  /// time. Level 4 adds a Normal-type balloon in the correct color that is not marked correct, and
  /// level 1 ignores that position. Every other balloon gets a random type for its level and a
  /// random color.
  /// </summary>
  private void PutBalloon(int lv, BalloonsBox box, GameObject line, float sOB){
    GameObject balloon;
    if(count == correctPosition){
      if(lv == 2 || lv == 3 || lv == 4){
        balloon = Instantiate(Resources.Load(pathBalloon + challenge.TYPE_CORRECT)) as GameObject;
        SetInfoBallon(balloon, true, challenge.TYPE_CORRECT, challenge.COLOR_CORRECT);
        Debug.Log("<check> - Correct: " + count + " " + correctPosition);
      }else{
        balloon = Instantiate(Resources.Load(pathBalloonNormal)) as GameObject;
        SetInfoBallon(balloon, true, "Normal", challenge.COLOR_CORRECT);
      }
    }else{
      if(lv == 3){
        switch (UnityEngine.Random.Range(0, 2)) {
          case 0: typeBallon = challenge.OTHER_TYPE_ONE; break;
          case 1: typeBallon = challenge.OTHER_TYPE_TWO; break;
        }
      }else if(lv == 4){
        switch (UnityEngine.Random.Range(0, 3)) {
          case 0: typeBallon = challenge.TYPE_CORRECT; break;
          case 1: typeBallon = challenge.OTHER_TYPE_ONE; break;
          case 2: typeBallon = challenge.OTHER_TYPE_TWO; break;
        }
      }else{
        typeBallon = "Normal";
      }

      if(lv == 2){
        if(count == correctPositionTwo){
          balloon = Instantiate(Resources.Load(pathBalloon + typeBallon)) as GameObject;
          SetInfoBallon(balloon, true, typeBallon, challenge.COLOR_CORRECT);
        }else{
          balloon = Instantiate(Resources.Load(pathBalloon + typeBallon)) as GameObject;
          SetInfoBallon(balloon, false, typeBallon, null);
        }
      }else if(lv == 3){
        if(count == correctPositionTwo){
          // La mitad de veces el globo sera del color correcto
          balloon = Instantiate(Resources.Load(pathBalloon + challenge.TYPE_CORRECT)) as GameObject;
          if(UnityEngine.Random.Range(0, 2)==1)
            typeColor = challenge.COLOR_CORRECT;
          else
            typeColor = null;
          SetInfoBallon(balloon, true, challenge.TYPE_CORRECT, typeColor);
        }else{
          balloon = Instantiate(Resources.Load(pathBalloon + typeBallon)) as GameObject;
          SetInfoBallon(balloon, false, typeBallon, null);
        }
      }else if(lv == 4){
        if(count == correctPositionTwo){
          balloon = Instantiate(Resources.Load(pathBalloon + "Normal")) as GameObject;
          SetInfoBallon(balloon, false, "Normal", challenge.COLOR_CORRECT, true);
        }else{
          balloon = Instantiate(Resources.Load(pathBalloon + typeBallon)) as GameObject;
          SetInfoBallon(balloon, false, typeBallon, null);
        }
      }else{
        balloon = Instantiate(Resources.Load(pathBalloon + typeBallon)) as GameObject;
        SetInfoBallon(balloon, false, typeBallon, null);
      }
    }

    // Parenting keeps the world position and the position is then set in world space, so the
    // parent's transform does not shift the balloon.
    if(typeBox.Equals("LINES"))
      balloon.transform.SetParent(line.transform, true);
    else if(typeBox.Equals("BOX"))
      balloon.transform.SetParent(box.balloons.transform, true);

    balloon.transform.position = new Vector3(pos, y, z);

    if(balloonsCreated == null){
      balloonsCreated = new List<GameObject>();
    }
    balloonsCreated.Add(balloon);

    // Advances pos to the center of the next slot.
    pos = pos + sOB;
  }

  /// <summary>
  /// Gives the correct color to the first balloon in creation order that is not marked correct,
  /// updating both its Balloon color and its material. This takes effect only while the static flag
  /// is still false.
  /// </summary>
  public void SetOtherBalloonColorLv4(){
    if(!doneExtraBallonColorLv4){
      if(balloonsCreated != null){
        foreach (GameObject balloonItem in balloonsCreated) {
          Balloon balloon = balloonItem.GetComponent<Balloon>();
          if(!balloon.correct){
            SetColorBalloon(challenge.COLOR_CORRECT, balloon);
            balloonItem.GetComponent<Renderer>().material.color = balloon.color.color;
            doneExtraBallonColorLv4 = true;
            Debug.Log("<check> - SetOtherBalloonColorLv4() " + doneExtraBallonColorLv4);
            break;
          }
        }
      }
    }
  }

  private void SetInfoBallon(GameObject balloon, bool isCorrect, string type, BalloonColor color, bool passIsCorrect = false){
    Balloon balloon1 = balloon.AddComponent<Balloon>();
    // Star balloons are 0.3 smaller on every axis than the others.
    if(type == "Star")
      balloon.transform.localScale = new Vector3(SCALE_BALLOON - 0.3f, SCALE_BALLOON - 0.3f, SCALE_BALLOON - 0.3f);
    else
      balloon.transform.localScale = new Vector3(SCALE_BALLOON, SCALE_BALLOON, SCALE_BALLOON);
    balloon1.SetTypeCollider();
    balloon1.type = type;
    balloon1.typeGeneric = type;
    balloon1.correct = isCorrect;

    // passIsCorrect lets a balloon that is not marked correct still take the given color.
    if(passIsCorrect)
      SetColorBalloon(color, balloon1);
    else if(isCorrect)
      SetColorBalloon(color, balloon1);
    else
      SetColorBalloon(null, balloon1);

    balloon.GetComponent<Renderer>().material.color = balloon1.color.color;
  }

  private void SetColorBalloon(BalloonColor bc, Balloon b){
    if(bc != null)
      b.color = bc;
    else
      b.color = GetColorBalloon();
  }

  private float GetScaleBalloonInLine(int lv, float sB){
    switch(lv){
      case 1: return (sB * 25) / 100.0f;
      case 2:
      case 3:
      case 4: return (sB * 22.5f) / 100.0f;
    }
    return 0;
  }

  private void SetPositionCorrectBalloon(){
    // Draws two different positions in the range 1 to NUM_BALLOONS minus one, redrawing the second
    // until it differs from the first.
    correctPosition = UnityEngine.Random.Range(0 + 1, challenge.NUM_BALLOONS);
    bool repeat = true;
    while(repeat)
      if(correctPosition != (correctPositionTwo = UnityEngine.Random.Range(0 + 1, challenge.NUM_BALLOONS))){
        repeat = false;
        break;
      }
  }

  /// <summary>
  /// Keeps drawing from balloonsColorsToFill until the color's slug differs from the correct
  /// color's and from the previous pick's. As a result, no random color matches the target and no
  /// two consecutive picks repeat; lastBalloonColor carries across calls on this instance.
  /// </summary>
  private BalloonColor GetColorBalloon(){
    bool isLoop = true;
    BalloonColor type = null;
    while(isLoop){
      type = challenge.balloonsColorsToFill[UnityEngine.Random.Range(0, challenge.balloonsColorsToFill.Length)];
      if(type.slugColor != challenge.COLOR_CORRECT.slugColor){
        if(lastBalloonColor == null){
          lastBalloonColor = type;
          isLoop = false;
          break;
        }else{
          if(lastBalloonColor.slugColor != type.slugColor){
            lastBalloonColor = type;
            isLoop = false;
            break;
          }
        }
      }
    }

    return type;
  }
}
