/*
 * Sends a clicked object from its start to a free base and, on the next click, back again;
 * OnMouseDown picks the trip and Update moves it at 60 units per second. stop false means a move
 * is under way and inOrigin gives its direction. Grading happens only on arrival, through
 * pointBase.Evaluate with this object's option.
 */
using UnityEngine;

public class Cover_LNN2_Object_To_Move : MonoBehaviour
{

	public int option;
	public Cover_LNN2_Bases bases;
	bool inOrigin = true, stop = true;
	float speed = 60;
	Cover_LNN2_Point_Base pointBase;
	Vector3 origin;

	bool doneExitPointBase;

	public void OnMouseDown()
	{

		if (inOrigin)
		{
			if (bases.BasesEmpty())
			{
				// The start position is saved as the return target, and the base is marked filled
				// before the move begins.
				origin = transform.position;
				pointBase = bases.GetFirstEmptyBase();
				pointBase.SetFilled();
				doneExitPointBase = false;

				//stop rotation for moon
				Rotaror rotator = transform.parent.GetComponent<Rotaror>();
				if (rotator) rotator.enabled = false;

				if (gameObject.name.Contains("moon"))
				{
					rotator = transform.parent.transform.parent.GetComponent<Rotaror>();
					if (rotator) rotator.enabled = false;
					rotator = transform.parent.transform.parent.transform.parent.GetComponent<Rotaror>();
					if (rotator) rotator.enabled = false;
				}

				this.stop = false;
			}
		}
		else
		{
			this.stop = false;
			// doneExitPointBase empties the base only once per return trip, even if the object is
			// clicked again on the way.
			if (pointBase && !doneExitPointBase) { pointBase.SetEmpty(); doneExitPointBase = true; }
		}
	}

	public void Update()
	{
		if (inOrigin)
		{
			if (!stop)
			{

				float step = speed * Time.deltaTime; // calculate distance to move
				transform.position = Vector3.MoveTowards(transform.position, pointBase.point.transform.position, step);

				if (Vector3.Distance(transform.position, pointBase.point.transform.position) < 0.001f)
				{
					stop = true;
					inOrigin = false;
					pointBase.Evaluate(option);
					pointBase.SetFilled();
				}
			}
		}
		else
		{
			//moving to origin
			if (!stop)
			{

				float step = speed * Time.deltaTime; // calculate distance to move
				transform.position = Vector3.MoveTowards(transform.position, origin, step);

				if (Vector3.Distance(transform.position, origin) < 0.001f)
				{
					stop = true;
					inOrigin = true;
				}
			}
		}
	}

}
