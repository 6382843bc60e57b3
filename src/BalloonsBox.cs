/*
 * Builds invisible bounce walls that keep a challenge's balloons inside a region in front of the
 * camera named CameraChallenge63D. The constructor creates the root "Balloons" object under that
 * camera. SetDimensBox must run before SetBalloonsBox, which reads BW and BH to build one
 * enclosing box and then moves the root in front of the camera. GetBalloonsBoxes instead builds a
 * smaller box for one balloon row under that root and returns it. Every wall is a cube with its
 * renderer turned off and a collider using the BalloonRebound physics material.
 */
using UnityEngine;

public class BalloonsBox {
  public float BW, BH;
  private float spx,pos;
  public GameObject balloons;
  public float SIZE_BALLOON = 3.1f;

  public BalloonsBox(){
    // Parenting with worldPositionStays false gives the root the camera's own position until
    // SetBoxPositionRespectCamera moves it.
    balloons = new GameObject("Balloons");
    balloons.transform.SetParent(GameObject.Find("CameraChallenge63D").transform, false);
  }

  public void SetDimensBox(float bw, float bh){
    // The enclosure is eight balloon scales tall, so a balloon scale of 11.1 gives a box 88.8
    // high.
    BW = bw; BH = bh * 8.0f;
  }

  /// <summary>
  /// Each wall is a unit cube scaled into a plate one unit thick and centered half a box size from
  /// the root along one axis. Top and bottom plates are turned 90 degrees about X and the side
  /// plates 90 degrees about Y, so the thin side of each plate points along the axis it closes off.
  /// Height and depth both use BH, giving a box BW wide and BH tall and deep.
  /// </summary>
  public void SetBalloonsBox(){
    GameObject walls = new GameObject("Walls");
    walls.transform.SetParent(balloons.transform, false);
    //create boxes
    GameObject wallUp = GameObject.CreatePrimitive(PrimitiveType.Cube); wallUp.name = "Wall Up";
    GameObject wallDown = GameObject.CreatePrimitive(PrimitiveType.Cube); wallDown.name = "Wall Down";
    GameObject wallFront = GameObject.CreatePrimitive(PrimitiveType.Cube); wallFront.name = "Wall Front";
    // The front wall sits between the camera and the balloons, so it goes on the Ignore Raycast
    // layer and lets physics raycasts reach the balloons behind it.
    wallFront.layer = LayerMask.NameToLayer("Ignore Raycast");
    GameObject wallBack = GameObject.CreatePrimitive(PrimitiveType.Cube); wallBack.name = "Wall Back";
    GameObject wallRight = GameObject.CreatePrimitive(PrimitiveType.Cube); wallRight.name = "Wall Right";
    GameObject wallLeft = GameObject.CreatePrimitive(PrimitiveType.Cube); wallLeft.name = "Wall Left";
    //disable Mesh Renderers
    wallUp.GetComponent<MeshRenderer>().enabled = false;
    wallDown.GetComponent<MeshRenderer>().enabled = false;
    wallFront.GetComponent<MeshRenderer>().enabled = false;
    wallBack.GetComponent<MeshRenderer>().enabled = false;
    wallRight.GetComponent<MeshRenderer>().enabled = false;
    wallLeft.GetComponent<MeshRenderer>().enabled = false;
    //add physic material
    wallUp.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    wallDown.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    wallFront.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    wallBack.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    wallRight.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    wallLeft.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;

    //SetParent
    wallUp.transform.SetParent(walls.transform, false);
    wallDown.transform.SetParent(walls.transform, false);
    wallFront.transform.SetParent(walls.transform, false);
    wallBack.transform.SetParent(walls.transform, false);
    wallRight.transform.SetParent(walls.transform, false);
    wallLeft.transform.SetParent(walls.transform, false);
    //Set position
    wallUp.transform.localPosition = new Vector3(0, BH / 2.0f, 0);
    wallDown.transform.localPosition = new Vector3(0, -BH / 2.0f, 0);
    wallFront.transform.localPosition = new Vector3(0, 0, -BH / 2.0f);
    wallBack.transform.localPosition = new Vector3(0, 0, BH / 2.0f);
    wallRight.transform.localPosition = new Vector3(- BW / 2.0f, 0, 0);
    wallLeft.transform.localPosition = new Vector3(BW / 2.0f, 0, 0);
    //Set scale
    wallUp.transform.localScale = new Vector3(BW, BH, 1);
    wallDown.transform.localScale = new Vector3(BW, BH, 1);
    wallFront.transform.localScale = new Vector3(BW, BH, 1);
    wallBack.transform.localScale = new Vector3(BW, BH, 1);
    wallRight.transform.localScale = new Vector3(BH, BH, 1);
    wallLeft.transform.localScale = new Vector3(BH, BH, 1);
    //Roration walls
    wallUp.transform.Rotate(new Vector3(90, 0, 0));
    wallDown.transform.Rotate(new Vector3(90, 0, 0));
    wallRight.transform.Rotate(new Vector3(0, 90, 0));
    wallLeft.transform.Rotate(new Vector3(0, 90, 0));

    // This must come last because it overwrites BW with the camera-derived width, while the walls
    // already built keep the width they were given.
    SetBoxPositionRespectCamera(BH);
  }

  /// <summary>
  /// Places the root at 80% of the camera's far clip distance, where the visible height is
  /// 2·z·tan(fov/2). With a far plane of 100 and a 60° field of view, z is 80 and the height is
  /// about 92.4. The root is then raised by a quarter of that height plus 25%, about 28.9. BW
  /// becomes 90% of the visible width, about 147.8 at a 16:9 aspect.
  /// </summary>
  public void SetBoxPositionRespectCamera(float heightBox){
    float z = 0;
    float widthPerspective, heightPerspective;
    Camera camera = GameObject.Find("CameraChallenge63D").GetComponent<Camera>();
    z = camera.farClipPlane * 80.0f / 100.0f;
    heightPerspective = 2.0f * z * Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
    widthPerspective = heightPerspective * camera.aspect;
    BW = widthPerspective * 90.0f / 100.0f;
    z = heightPerspective / 2.0f / 2.0f;
    z = z + z * 25.0f / 100.0f;
    balloons.transform.position = new Vector3(0, z, camera.farClipPlane * 80.0f / 100.0f);

  }

  /// <summary>
  /// Builds one row's enclosure from balloon scale bh and returns it so balloons can be parented to
  /// it. The depth h is 4·bh and the height d is 5·bh, and BW and BH are overwritten with the given
  /// width and h. With bh 10, h is 40 and d is 50, so the top and bottom plates sit at ±25 and the
  /// front and back plates at ±20.
  /// </summary>
  public GameObject GetBalloonsBoxes(float bw, float bh, Vector3 vec){
    BW = bw; BH = bh * 8.0f / 2.0f;
    float h = BH;
    float d = bh * 8.0f / 1.6f;
    GameObject balloonsLine = new GameObject("BalloonLine");
    balloonsLine.transform.SetParent(balloons.transform, false);
    // Because it is set after parenting, this is a world position, so vec places the row in world
    // space whatever the root's transform is.
    balloonsLine.transform.position = vec;

    GameObject wallUp = GameObject.CreatePrimitive(PrimitiveType.Cube); wallUp.name = "Wall Up";
    // Top, bottom, front and back all go on Ignore Raycast here, so raycasts can hit only the two
    // side walls of a row.
    wallUp.layer = LayerMask.NameToLayer("Ignore Raycast");

    GameObject wallDown = GameObject.CreatePrimitive(PrimitiveType.Cube); wallDown.name = "Wall Down";
    wallDown.layer = LayerMask.NameToLayer("Ignore Raycast");

    GameObject wallFront = GameObject.CreatePrimitive(PrimitiveType.Cube); wallFront.name = "Wall Front";
    wallFront.layer = LayerMask.NameToLayer("Ignore Raycast");

    GameObject wallBack = GameObject.CreatePrimitive(PrimitiveType.Cube); wallBack.name = "Wall Back";
    wallBack.layer = LayerMask.NameToLayer("Ignore Raycast");

    GameObject wallRight = GameObject.CreatePrimitive(PrimitiveType.Cube); wallRight.name = "Wall Right";
    GameObject wallLeft = GameObject.CreatePrimitive(PrimitiveType.Cube); wallLeft.name = "Wall Left";
    //disable Mesh Renderers
    wallUp.GetComponent<MeshRenderer>().enabled = false;
    wallDown.GetComponent<MeshRenderer>().enabled = false;
    wallFront.GetComponent<MeshRenderer>().enabled = false;
    wallBack.GetComponent<MeshRenderer>().enabled = false;
    wallRight.GetComponent<MeshRenderer>().enabled = false;
    wallLeft.GetComponent<MeshRenderer>().enabled = false;
    //add physic material
    wallUp.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    wallDown.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    wallFront.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    wallBack.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    wallRight.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    wallLeft.GetComponent<BoxCollider>().material = Resources.Load("Physics Materials/BalloonRebound") as PhysicMaterial;
    //SetParent
    wallUp.transform.SetParent(balloonsLine.transform, false);
    wallDown.transform.SetParent(balloonsLine.transform, false);
    wallFront.transform.SetParent(balloonsLine.transform, false);
    wallBack.transform.SetParent(balloonsLine.transform, false);
    wallRight.transform.SetParent(balloonsLine.transform, false);
    wallLeft.transform.SetParent(balloonsLine.transform, false);

    //Set position
    wallUp.transform.localPosition = new Vector3(0, d / 2.0f, 0);
    wallDown.transform.localPosition = new Vector3(0, -d / 2.0f, 0);
    wallFront.transform.localPosition = new Vector3(0, 0, -h / 2.0f);
    wallBack.transform.localPosition = new Vector3(0, 0, h / 2.0f);
    wallRight.transform.localPosition = new Vector3(- BW / 2.0f, 0, 0);
    wallLeft.transform.localPosition = new Vector3(BW / 2.0f, 0, 0);

    //Set scale
    wallUp.transform.localScale = new Vector3(BW, h, 1);
    wallDown.transform.localScale = new Vector3(BW, h, 1);
    wallFront.transform.localScale = new Vector3(BW, d, 1);
    wallBack.transform.localScale = new Vector3(BW, d, 1);
    wallRight.transform.localScale = new Vector3(h, d, 1);
    wallLeft.transform.localScale = new Vector3(h, d, 1);

    //Roration walls
    wallUp.transform.Rotate(new Vector3(90, 0, 0));
    wallDown.transform.Rotate(new Vector3(90, 0, 0));
    wallRight.transform.Rotate(new Vector3(0, 90, 0));
    wallLeft.transform.Rotate(new Vector3(0, 90, 0));

    return balloonsLine;
  }
}
