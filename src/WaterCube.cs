/*
 * Builds a closed mesh from a subdivided cube and animates it as a wobbling body of water. Each
 * vertex sits along a fixed direction from the centre at a rest radius plus a height value. Start
 * lays out the vertices, a four-neighbour table and the triangles, then ComputeU rounds the cube.
 * Each FixedUpdate drives the heights with two sine waves and pushes them with moving capsule
 * obstacles. It also keeps their sum near the starting volume, smooths them over neighbours and
 * rewrites the mesh. Clicks and obstacles crossing the box spawn splash objects and play sounds.
 */
using UnityEngine;

public class WaterCube : MonoBehaviour
{
	/// <summary>
	/// Number of quads along each cube edge. The vertex count is 6·res²+2, for example 1538 at
	/// res=16, and with Unity's default 16-bit mesh indices res must stay at or below 104.
	/// </summary>
	public int res = 16;
	/// <summary>
	/// Half-extent of the starting cube and the size of the rounded shape ComputeU fits it to.
	/// </summary>
	public float size = 1f;
	public float wind = 0.01f;
	/// <summary>
	/// ComputeU uses 2·hardness as the exponent of the rounded surface; larger values bring it
	/// closer to the cube.
	/// </summary>
	public float hardness = 4f;
	public float damp = 0.01f;
	public float velocity = 2f;
	public float wave_length = 0.04f;
	public float volume_conservation = 0.02f;
	public float viscocity = 0.8f;
	public float deform_factor = 0.65f;
	public float water_h = 0.3f;
	public bool launchSplah = true;
	private AudioSource[] sounds;
	public int iterations = 2;
	public float G = 1f;
	public float gravity = 1f;
	public float obstacle_perturb = 0.5f;
	public float max_h = 1f;
	public float min_h = -1f;
	public bool click_waves = true;
	private Mesh m_mesh;
	/// <summary>
	/// Four neighbour indices per vertex, in the order left, right, down, up, read by the smoothing
	/// step.
	/// </summary>
	private int[] ady;
	/// <summary>
	/// Rest radius of each vertex along its direction, computed by ComputeU.
	/// </summary>
	private float[] ou;
	/// <summary>
	/// Per-vertex height added to the rest radius, scaled by deform_factor when the vertex is
	/// placed.
	/// </summary>
	private float[] u;
	/// <summary>
	/// Rate of change of u, rederived from the net change after each step.
	/// </summary>
	private float[] v;
	/// <summary>
	/// Target sum of all u values.
	/// </summary>
	private float ivol;
	public Vector3 windDir;
	public Vector3 wave_origin;
	public Vector3 wave_origin2;
	/// <summary>
	/// u at the start of the current step, used to derive v.
	/// </summary>
	private float[] ul;
	/// <summary>
	/// Vertex positions copied at build time, then normalised by ComputeU into unit directions from
	/// the centre.
	/// </summary>
	private Vector3[] overt;
	/// <summary>
	/// Each obstacle's last position in this object's local space.
	/// </summary>
	private Vector3[] prev_obst;
	private Vector3[] vertices;
	public GameObject[] obstacles;
	private BoxCollider box;
	private float tt;
	public GameObject splash;

	/// <summary>
	/// Call again whenever obstacles is replaced, since UpdateFluid indexes prev_obst by obstacle
	/// index. Every entry must be set when this runs.
	/// </summary>
	public void updateObstacles()
	{
		if (obstacles != null)
		{
			prev_obst = new Vector3[obstacles.Length];
			for (int i = 0; i < obstacles.Length; i++)
			{
				prev_obst[i] = base.transform.InverseTransformPoint(obstacles[i].transform.position);
			}
		}
	}

	private void Start()
	{
		sounds = GetComponents<AudioSource>();
		box = GetComponent<BoxCollider>();
		m_mesh = new Mesh();
		GetComponent<MeshFilter>().mesh = m_mesh;
		// Two caps of (res+1)² vertices plus four side bands of res rows by res−1 columns: at
		// res=16 that is 578 + 960 = 1538.
		int vertexCount = (res + 1) * (res + 1) * 2 + (res - 1) * res * 4;
		vertices = new Vector3[vertexCount];
		m_mesh.vertices = vertices;
		ady = new int[vertexCount * 4];
		// Room for six faces of res×res quads with two triangles of three indices each, 9216 at
		// res=16; the cap and band loops fill it exactly.
		int[] triangles = new int[res * res * 6 * 2 * 3];
		int vertexIndex = 0;
		ul = new float[vertexCount];
		updateObstacles();
		for (int i = 0; i < vertexCount; i++)
		{
			// Every vertex starts as its own neighbour; the loops below overwrite all four slots.
			ady[i * 4] = i;
			ady[i * 4 + 1] = i;
			ady[i * 4 + 2] = i;
			ady[i * 4 + 3] = i;
		}
		float extent = size;
		// j=0 builds the front cap at z=+size, and j=1 builds the back cap at z=−size with x
		// mirrored.
		for (int j = 0; j < 2; j++)
		{
			for (int k = 0; k < res + 1; k++)
			{
				for (int l = 0; l < res + 1; l++)
				{
					// l and k map 0..res onto −1..+1; at res=16, l=4 gives −0.5.
					float x = (float)l / res * 2f - 1f;
					float y = (float)k / res * 2f - 1f;
					float z = 1f;
					if (j == 1)
					{
						x = 0f - x;
						z = 0f - z;
					}
					vertices[vertexIndex] = new Vector3(x * extent, y * extent, z * extent);
					int leftNeighbour = l - 1 + k * (res + 1) + j * (res + 1) * (res + 1);
					int rightNeighbour = l + 1 + k * (res + 1) + j * (res + 1) * (res + 1);
					int downNeighbour = l + (k - 1) * (res + 1) + j * (res + 1) * (res + 1);
					int upNeighbour = l + (k + 1) * (res + 1) + j * (res + 1) * (res + 1);
					// Border vertices of a cap have no in-grid neighbour on that side and take one
					// from the side band on that edge, using the band layout built further down.
					// Bands start at 2·(res+1)² and hold (res−1)·res vertices each: 578 and 240 at
					// res=16.
					if (l == 0)
					{
						leftNeighbour = vertexIndex;
						if (k < res)
						{
							if (j == 0)
							{
								leftNeighbour = (res + 1) * (res + 1) * 2 + 0 * res + (res - 1) * k + res - 2;
							}
							else
							{
								leftNeighbour = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + (res - 1) * (res - k);
							}
						}
						else if (j == 0)
						{
							leftNeighbour = (res + 1) * (res + 1) * 2 + (res - 1) * res + 0 + res - 2;
						}
						else
						{
							leftNeighbour = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + 0;
						}
					}
					if (l == res)
					{
						rightNeighbour = vertexIndex;
						if (k < res)
						{
							if (j == 0)
							{
								rightNeighbour = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + (res - 1) * (res - k) + res - 2;
							}
							else
							{
								rightNeighbour = (res + 1) * (res + 1) * 2 + 0 * res + (res - 1) * k;
							}
						}
						else if (j == 0)
						{
							rightNeighbour = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + 0 + res - 2;
						}
						else
						{
							rightNeighbour = (res + 1) * (res + 1) * 2 + (res - 1) * res + 0;
						}
					}
					if (k == 0)
					{
						downNeighbour = vertexIndex;
						if (j == 0)
						{
							if (l > 0)
							{
								downNeighbour = (res + 1) * (res + 1) * 2 + 3 * (res - 1) * res + (res - 1) * (res - l) + res - 2;
							}
							else
							{
								downNeighbour = (res + 1) * (res + 1) * 2 + 0 * res + 0 + res - 2;
							}
						}
						else if (l < res)
						{
							downNeighbour = (res + 1) * (res + 1) * 2 + 3 * (res - 1) * res + (res - 1) * l;
						}
						else
						{
							downNeighbour = (res + 1) * (res + 1) * 2 + 0 * res + 0;
						}
					}
					if (k == res)
					{
						upNeighbour = vertexIndex;
						if (j == 0)
						{
							if (l < res)
							{
								upNeighbour = (res + 1) * (res + 1) * 2 + (res - 1) * res + (res - 1) * l + res - 2;
							}
							else
							{
								upNeighbour = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + 0 + res - 2;
							}
						}
						else if (l > 0)
						{
							upNeighbour = (res + 1) * (res + 1) * 2 + (res - 1) * res + (res - 1) * (res - l);
						}
						else
						{
							upNeighbour = (res + 1) * (res + 1) * 2 + 2 * (res - 1) * res + 0;
						}
					}
					ady[vertexIndex * 4] = leftNeighbour;
					ady[vertexIndex * 4 + 1] = rightNeighbour;
					ady[vertexIndex * 4 + 2] = downNeighbour;
					ady[vertexIndex * 4 + 3] = upNeighbour;
					vertexIndex++;
				}
			}
		}
		int indexCount = 0;
		int faceStart = 0;
		for (int m = 0; m < 2; m++)
		{
			for (int n = 0; n < res; n++)
			{
				for (int column = 0; column < res; column++)
				{
					// Each quad becomes two triangles that share its diagonal from lower-left to
					// upper-right.
					triangles[indexCount++] = faceStart + n * (res + 1) + column;
					triangles[indexCount++] = faceStart + n * (res + 1) + column + 1;
					triangles[indexCount++] = faceStart + (n + 1) * (res + 1) + column + 1;
					triangles[indexCount++] = faceStart + n * (res + 1) + column;
					triangles[indexCount++] = faceStart + (n + 1) * (res + 1) + column + 1;
					triangles[indexCount++] = faceStart + (n + 1) * (res + 1) + column;
				}
			}
			faceStart += (res + 1) * (res + 1);
		}
		// Side bands 0..3 wrap around the cube as the -x, +y, +x and -y faces. Each holds res rows
		// by res-1 inner columns (column 1..res-1); the cap edge vertices are shared, not
		// duplicated.
		for (int band = 0; band < 4; band++)
		{
			for (int row = 0; row < res; row++)
			{
				for (int column = 1; column < res; column++)
				{
					float columnCoord = (float)column / res * 2f - 1f;
					float rowCoord = (float)row / res * 2f - 1f;
					// As row grows, band 0 climbs toward +y, band 1 moves toward +x, band 2
					// descends and band 3 moves toward −x, so a band's row res would coincide with
					// the next band's row 0.
					switch (band)
					{
					case 0:
						vertices[vertexIndex] = new Vector3(0f - extent, rowCoord * extent, columnCoord * extent);
						break;
					case 1:
						vertices[vertexIndex] = new Vector3(rowCoord * extent, extent, columnCoord * extent);
						break;
					case 2:
						vertices[vertexIndex] = new Vector3(extent, (0f - rowCoord) * extent, columnCoord * extent);
						break;
					case 3:
						vertices[vertexIndex] = new Vector3((0f - rowCoord) * extent, 0f - extent, columnCoord * extent);
						break;
					}
					// Interior neighbours are the adjacent column and row in the same band. The
					// checks below redirect columns 1 and res−1 into the back and front caps, and
					// rows 0 and res−1 into the previous and next band.
					int leftNeighbour = 2 * (res + 1) * (res + 1) + band * (res - 1) * res + row * (res - 1) + column - 1 - 1;
					int rightNeighbour = 2 * (res + 1) * (res + 1) + band * (res - 1) * res + row * (res - 1) + column - 1 + 1;
					int downNeighbour = 2 * (res + 1) * (res + 1) + band * (res - 1) * res + (row - 1) * (res - 1) + column - 1;
					int upNeighbour = 2 * (res + 1) * (res + 1) + band * (res - 1) * res + (row + 1) * (res - 1) + column - 1;
					if (column == 1)
					{
						leftNeighbour = vertexIndex;
						switch (band)
						{
						case 0:
							leftNeighbour = (res + 1) * (res + 1) + row * (res + 1) + res;
							break;
						case 1:
							leftNeighbour = (res + 1) * (res + 1) + res * (res + 1) + res - row;
							break;
						case 2:
							leftNeighbour = (res + 1) * (res + 1) + (res - row) * (res + 1);
							break;
						case 3:
							leftNeighbour = (res + 1) * (res + 1) + 0 + row;
							break;
						}
					}
					if (column == res - 1)
					{
						rightNeighbour = vertexIndex;
						switch (band)
						{
						case 0:
							rightNeighbour = 0 * (res + 1) + row * (res + 1);
							break;
						case 1:
							rightNeighbour = 0 * (res + 1) + res * (res + 1) + row;
							break;
						case 2:
							rightNeighbour = 0 * (res + 1) + (res - row) * (res + 1) + res;
							break;
						case 3:
							rightNeighbour = 0 * (res + 1) + 0 + res - row;
							break;
						}
					}
					if (row == 0)
					{
						int previousBand = band - 1;
						if (previousBand < 0)
						{
							previousBand += 4;
						}
						// Row 0 looks down into the previous band's last row, same column; band 0
						// wraps to band 3.
						downNeighbour = 2 * (res + 1) * (res + 1) + previousBand * (res - 1) * res + (res - 1) * (res - 1) + column - 1;
					}
					if (row == res - 1)
					{
						int nextBand = band + 1;
						if (nextBand >= 4)
						{
							nextBand -= 4;
						}
						upNeighbour = 2 * (res + 1) * (res + 1) + nextBand * (res - 1) * res + 0 + column - 1;
					}
					ady[vertexIndex * 4] = leftNeighbour;
					ady[vertexIndex * 4 + 1] = rightNeighbour;
					ady[vertexIndex * 4 + 2] = downNeighbour;
					ady[vertexIndex * 4 + 3] = upNeighbour;
					vertexIndex++;
				}
			}
		}
		// bandsStart is where the side-band vertices start. frontEdge and backEdge list the front
		// and back cap edge vertices in band order, so band strips can be stitched to the caps.
		int bandsStart = faceStart;
		int[] frontEdge = new int[res * 4];
		int[] backEdge = new int[res * 4];
		for (int i = 0; i < res; i++)
		{
			frontEdge[i + res * 2] = (res - i) * (res + 1) + res;
			backEdge[i] = i * (res + 1) + res + (res + 1) * (res + 1);
			frontEdge[i + res] = i + res * (res + 1);
			backEdge[i + res] = res - i + res * (res + 1) + (res + 1) * (res + 1);
			frontEdge[i] = i * (res + 1);
			backEdge[i + res * 2] = (res - i) * (res + 1) + (res + 1) * (res + 1);
			frontEdge[i + res * 3] = res - i;
			backEdge[i + res * 3] = i + (res + 1) * (res + 1);
		}
		for (int band = 0; band < 4; band++)
		{
			int nextBand = (band + 1) % 4;
			int nextBandStart = bandsStart + nextBand * (res - 1) * res;
			faceStart = bandsStart + band * (res - 1) * res;
			for (int row = 0; row < res; row++)
			{
				// column runs from −1 to res−2, giving res quads per row: the first is stitched to
				// the back cap edge and the last to the front cap edge.
				for (int column = -1; column < res - 1; column++)
				{
					int bottomLeft = faceStart + row * (res - 1) + column;
					int bottomRight = faceStart + row * (res - 1) + column + 1;
					int topRight = faceStart + (row + 1) * (res - 1) + column + 1;
					int topLeft = faceStart + (row + 1) * (res - 1) + column;
					// A band's top row closes onto the next band's first row along their shared
					// corner line.
					if (row == res - 1)
					{
						topRight = nextBandStart + column + 1;
						topLeft = nextBandStart + column;
					}
					if (column == -1)
					{
						bottomLeft = backEdge[band * res + row];
						if (row < res - 1)
						{
							topLeft = backEdge[band * res + row + 1];
						}
						else
						{
							// On the last row the upper edge vertex is the first entry of the next
							// band's edge list.
							topLeft = backEdge[nextBand * res + 0];
						}
					}
					else if (column == res - 2)
					{
						bottomRight = frontEdge[band * res + row];
						if (row < res - 1)
						{
							topRight = frontEdge[band * res + row + 1];
						}
						else
						{
							topRight = frontEdge[nextBand * res + 0];
						}
					}
					triangles[indexCount++] = bottomLeft;
					triangles[indexCount++] = bottomRight;
					triangles[indexCount++] = topRight;
					triangles[indexCount++] = bottomLeft;
					triangles[indexCount++] = topRight;
					triangles[indexCount++] = topLeft;
				}
			}
			faceStart += (res - 1) * res;
		}
		// overt keeps the cube positions here; ComputeU then reduces them to unit directions.
		overt = new Vector3[vertexCount];
		for (int i = 0; i < vertexCount; i++)
		{
			overt[i] = vertices[i];
		}
		// Vertices are set again before triangles, since Unity rejects triangle indices beyond the
		// current vertex count.
		m_mesh.vertices = vertices;
		m_mesh.triangles = triangles;
		m_mesh.RecalculateNormals();
		u = new float[vertexCount];
		v = new float[vertexCount];
		ou = new float[vertexCount];
		// Every u starts at water_h, so ivol equals their starting sum and is the volume the
		// relaxation steers back to.
		ivol = water_h * vertexCount;
		for (int i = 0; i < vertices.Length; i++)
		{
			v[i] = 0f;
			u[i] = water_h;
		}
		ComputeU();
	}

	private void ComputeU()
	{
		// ou[i] is the distance along direction d where |x|^p+|y|^p+|z|^p = size^p, with p =
		// 2·hardness. At hardness 4 and size 1, ou is 1 along an axis. Along the diagonal each
		// component to the 8th is 1/81 and the sum is 1/27, so ou = 27^(1/8) ≈ 1.51, short of the
		// cube corner at 1.73.
		float exponent = hardness * 2f;
		float inverseExponent = 1f / exponent;
		float sizePower = Mathf.Pow(size, exponent);
		for (int i = 0; i < vertices.Length; i++)
		{
			// Normalises in place, so a repeat call leaves the directions unchanged but recomputes
			// ou.
			overt[i] /= overt[i].magnitude;
			float directionPower = Mathf.Pow(overt[i].x, exponent) + Mathf.Pow(overt[i].y, exponent) + Mathf.Pow(overt[i].z, exponent);
			ou[i] = Mathf.Pow(sizePower / directionPower, inverseExponent);
		}
	}

	public void FixedUpdate()
	{
		UpdateFluid(Time.fixedDeltaTime);
	}

	private void OnMouseDown()
	{
		// Click waves are nested in this check, so they also need a splash prefab and launchSplah.
		if ((bool)splash && launchSplah)
		{
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (box.Raycast(ray, out var hitInfo, 100000f))
			{
				if (sounds == null)
				{
					sounds = GetComponents<AudioSource>();
				}
				if (sounds != null && sounds.Length != 0)
				{
					// Integer Random.Range excludes the upper bound, so this picks source 1 or 2.
					int soundIndex = Random.Range(1, 3);
					if (soundIndex <= sounds.Length - 1)
					{
						sounds[soundIndex].Play();
					}
				}
				GameObject splashObject = Object.Instantiate(splash, hitInfo.point, base.transform.rotation);
				// Turns the splash to face into the surface, opposite the hit normal.
				splashObject.transform.LookAt(splashObject.transform.position - hitInfo.normal);
			}
			if (!click_waves)
			{
				return;
			}
			// Raises each vertex whose current position lies within 1.2 local units of the click
			// by a random amount between 0 and obstacle_perturb.
			Vector3 clickPoint = base.transform.InverseTransformPoint(hitInfo.point);
			for (int i = 0; i < vertices.Length; i++)
			{
				if (i < overt.Length && i < u.Length && i < ou.Length && (overt[i] * (u[i] * deform_factor + ou[i]) - clickPoint).magnitude < 1.2f)
				{
					u[i] += obstacle_perturb * Random.Range(0f, 1f);
				}
			}
		}
	}

	private void UpdateFluid(float dt)
	{
		// Inside FixedUpdate, Time.deltaTime returns the fixed timestep, so tt advances by
		// dt·velocity each step.
		tt += Time.deltaTime * velocity;
		for (int i = 0; i < vertices.Length; i++)
		{
			ul[i] = u[i];
			// Velocity decays by damp per step and gains two travelling sine waves centred on
			// wave_origin and wave_origin2, offset by 0.3 radians. wave_length sets how fast the
			// phase changes with distance.
			v[i] *= 1f - damp;
			v[i] += Mathf.Sin(tt + (overt[i] - wave_origin).magnitude / wave_length) * wind;
			v[i] += Mathf.Sin(tt + 0.3f + (overt[i] - wave_origin2).magnitude / wave_length) * wind;
			u[i] += v[i] * dt;
		}
		for (int j = 0; j < obstacles.Length; j++)
		{
			GameObject obstacle = obstacles[j];
			if (!obstacle)
			{
				continue;
			}
			CapsuleCollider capsuleCollider = obstacle.GetComponent<CapsuleCollider>();
			if (!capsuleCollider)
			{
				continue;
			}
			// Capsule radius in this object's local units, from the x scales: radius 0.5, obstacle
			// scale 2 and water scale 4 give 0.25.
			float radius = capsuleCollider.radius * obstacle.transform.lossyScale[0] / base.transform.lossyScale[0];
			Vector3 localPos = base.transform.InverseTransformPoint(obstacle.transform.position);
			Vector3 motion = localPos - prev_obst[j];
			// The capsule spans the obstacle's path since the last step, so a fast obstacle still
			// reaches the vertices it passed.
			Capsule capsule = new Capsule();
			capsule.set(localPos, prev_obst[j], radius);
			// Splash and sound happen only when the obstacle crossed the box surface this step.
			// This path plays source 1 or 2 without a length check, so it needs at least three
			// AudioSources.
			if ((bool)splash && motion.magnitude > 0.001)
			{
				Vector3 previousWorldPos = base.transform.TransformPoint(prev_obst[j]);
				Vector3 worldMotion = obstacle.transform.position - previousWorldPos;
				Ray ray = new Ray(previousWorldPos, worldMotion / worldMotion.magnitude);
				if (box.Raycast(ray, out var hitInfo, worldMotion.magnitude))
				{
					sounds[Random.Range(1, 3)].Play();
					GameObject splashObject = Object.Instantiate(splash, hitInfo.point, base.transform.rotation);
					splashObject.transform.LookAt(splashObject.transform.position - hitInfo.normal);
				}
			}
			for (int k = 0; k < vertices.Length; k++)
			{
				// The push is the motion along the vertex direction times the capsule falloff:
				// moving outward raises u and moving inward lowers it.
				float push = Vector3.Dot(motion, overt[k]) * capsule.influence(overt[k] * (u[k] * deform_factor + ou[k]));
				u[k] += obstacle_perturb * push;
			}
		}
		// Each pass nudges all heights toward the starting volume, blends each toward the mean of
		// its four neighbours by viscocity, and clamps it to [min_h, max_h]. Updates are in place,
		// so later vertices already see updated neighbours.
		for (int l = 0; l < iterations; l++)
		{
			float totalHeight = 0f;
			for (int m = 0; m < vertices.Length; m++)
			{
				totalHeight += u[m];
			}
			// With 1538 vertices and a total 15.38 above ivol, correction is −0.01, and with
			// volume_conservation 0.02 each u drops by 0.0002 per pass.
			float correction = (0f - (totalHeight - ivol)) / vertices.Length;
			for (int n = 0; n < vertices.Length; n++)
			{
				u[n] += correction * volume_conservation;
				u[n] += ((u[ady[n * 4]] + u[ady[n * 4 + 1]] + u[ady[n * 4 + 2]] + u[ady[n * 4 + 3]]) / 4f - u[n]) * viscocity;
				if (u[n] < min_h)
				{
					u[n] = min_h;
				}
				if (u[n] > max_h)
				{
					u[n] = max_h;
				}
			}
		}
		for (int i = 0; i < vertices.Length; i++)
		{
			// v is rederived from the net change, so smoothing, clamping and obstacle pushes carry
			// into the next step's velocity.
			v[i] = (u[i] - ul[i]) / dt;
			// Uses the same position formula as the click and obstacle tests, so those act on the
			// displayed surface.
			vertices[i] = overt[i] * (u[i] * deform_factor + ou[i]);
		}
		m_mesh.vertices = vertices;
		m_mesh.RecalculateNormals();
		for (int j = 0; j < obstacles.Length; j++)
		{
			if ((bool)obstacles[j])
			{
				// Stored after the mesh update so the next step's capsule starts here; null
				// obstacles keep their last value.
				prev_obst[j] = base.transform.InverseTransformPoint(obstacles[j].transform.position);
			}
		}
	}

	/// <summary>
	/// Capsule between two points with a radius, giving a soft influence value for a point.
	/// </summary>
	private class Capsule
	{
		private Vector3 N;
		private Vector3 center;
		private float height;
		private float radius;

		public void set(Vector3 a, Vector3 b, float r)
		{
			radius = r;
			// N points from b to a. If the points coincide, N stays zero and height is 0, so
			// influence reduces to a sphere around the centre.
			N = a - b;
			float length = N.magnitude;
			if (length > 0f)
			{
				N /= length;
			}
			height = length;
			center = (a + b) / 2f;
		}

		public float influence(Vector3 p)
		{
			// Splits the offset into a part along N and a perpendicular distance; points farther
			// than radius from the axis line get 0.
			Vector3 offset = center - p;
			float along = Vector3.Dot(offset, N);
			float absAlong = Mathf.Abs(along);
			float distance = (offset - N * along).magnitude;
			if (distance > radius)
			{
				return 0f;
			}
			// Along the axis the shape reaches half the length plus the rounded end's depth at
			// this distance. Inside, the value falls linearly from 1 on the axis to 0 at the
			// radius: radius 0.5 and distance 0.25 give 0.5.
			float limit = height / 2f + Mathf.Sqrt(radius * radius - distance * distance);
			if (absAlong < limit)
			{
				return (radius - distance) / radius;
			}
			return 0f;
		}
	}
}
