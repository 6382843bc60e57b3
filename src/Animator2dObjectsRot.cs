/*
 * Moves the object around the outline of a RectTransform's four world corners, one edge at a time,
 * starting on a random edge at a random point, in a random direction, at a random speed scaled by
 * the rect's diagonal. A sine sway at right angles to the current edge, with random strength and
 * period, is added, and the position is eased toward that target each physics step.
 */
using System;
using UnityEngine;

public class Animator2dObjectsRot : MonoBehaviour {

  public Vector2 velocity = new Vector2(.1f, .3f);
  public float blending = .1f;

  private float vel;
  private Vector3[] cornels = new Vector3[4];
  private Canvas canvas;
  public RectTransform rect;
  private float rt = 1, rl = 1, rf = 2;
  public Vector2 randomForce = new Vector2(0, 1);
  public Vector2 randomLength = new Vector2(1, 2);

  private Vector3 X;
  //siguete segmento lineal
  int idx;
  float t;
  float cl;
  Vector3 V;
  float vt;
  float scale;

  void NextSegment() {
    idx = (idx + 1) % cornels.Length;
    V = cornels[(idx + 1) % cornels.Length] - cornels[idx];
    cl = V.magnitude;
  }

  void Start() {
    vel = UnityEngine.Random.Range(velocity.x, velocity.y);
    rect.GetWorldCorners(cornels);
    //a veces cambiar la direccion
    if (UnityEngine.Random.value > 0.5f) {
      //invertir el array
      var newCornels = new Vector3[4];
      for (int i = 0; i < 4; i++)
        newCornels[i] = cornels[4 - i - 1];
      cornels = newCornels;
    }

    X = transform.position;

    // Corners 0 and 2 are opposite ends of a diagonal in both orders, so scale is the diagonal
    // length.
    scale = (cornels[0] - cornels[2]).magnitude;

    idx = UnityEngine.Random.Range(0, 4);
    NextSegment();
    t = UnityEngine.Random.value;
  }

  void FixedUpdate() {
    // Progress is divided by the edge length so speed is in diagonals per second; vel 0.2,
    // diagonal 10 and edge 5 give 0.4 per second, or 2.5 s per edge.
    t += Time.fixedDeltaTime * vel * scale / cl;
    if (t > 1) {
      t = 0;
      NextSegment();
    }

    rt += Time.fixedDeltaTime / rl;
    if (rt > 1) {
      rt = 0;
      rl = UnityEngine.Random.Range(randomLength.x, randomLength.y);
      rf = UnityEngine.Random.Range(randomForce.x, randomForce.y);
    }

    //mover desde los vertices
    X = cornels[idx] + V * t;
    // (V.y, -V.x) is the edge direction turned a quarter turn and as long as the edge; one full
    // sine period runs for each cycle of rt.
    X += new Vector3(V.y, -V.x) * rf * Mathf.Sin(rt * 3.1415927f * 2);

    transform.position = Vector3.Lerp(transform.position, X, blending);
  }

  void Update() {

  }
}
