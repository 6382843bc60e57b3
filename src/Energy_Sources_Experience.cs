/*
 * Builds a clickable scene of power plants under one instantiated group and lets the user switch
 * between energy sources. GetCharacter places six single plants, each with its own Power_*
 * behaviour pointing back here and a box collider. It also places three solar panels and four
 * windmills under empty containers, whose colliders and click scripts stand for each whole set. A
 * click on a source is meant to call StopAllPlants first, then start that source, then pass its
 * TYPE_ENERGY to RefreshWord3D, which forwards it to the Energy_Sources component on the group.
 * GetCharacter has to run before any of those calls, because it is the only place that fills the
 * plant fields, both lists and energySources.
 */
using UnityEngine;
using TMPro;
using System.Collections.Generic;


public class Energy_Sources_Experience : Letter
{
	/// <summary>
	/// Filled in GetCharacter in placement order, four windmills and three panels, and replaced
	/// with new empty lists at the start of each call.
	/// </summary>
	public List<Power_Wind> winds;
	public List<Power_Solar> solars;
	/// <summary>
	/// The single-plant behaviours stay null until GetCharacter has run, so StopAllPlants depends
	/// on that call.
	/// </summary>
	private Power_Dam pdam;
	private Power_Gas pgas;
	private Power_Nuclear pnuclear;
	private Power_Petrol ppetrol;
	private Power_Tilda ptilda;
	private Power_Coal pcoal;
	[HideInInspector]
	private TextMeshPro textBlackboard;
	private Energy_Sources energySources;
                                 

	/// <summary>
	/// The solar and wind container scripts pass SOLAR and WIND to RefreshWord3D.
	/// </summary>
	public enum TYPE_ENERGY
	{
		COAL, WIND, TILDA, DAM, NUCLEAR, SOLAR, GAS, PETROL
	}

    private void Awake()
    {
        wordId = "energy_sources";
        // Keeps the first character of the name text, upper-cased, which needs a non-empty name;
        // indexing an empty string would throw.
        cha = DataController.instance.GetTextNameCharacter(wordId)[0].ToString().ToUpper();
        // When the trackable is flagged as rotated 90 degrees, the word is lifted 3 along Z
        // instead of 0.9 along Y.
        if (PleIQTrackableEventHandler.rotate90)
            IncrementZPosition(3f);
        else
		    IncrementYPosition(0.9f);
		SetWord(WORD_FROM.TEXT_CHARACTERS);
	}

	/// <summary>
	/// obj must be a prefab with a "blackboard/blackboard_text" child holding a TextMeshPro, and an
	/// AsyncExperienceLoader must sit on this object or a parent, since its bank supplies every
	/// plant model.
	/// </summary>
	public GameObject GetCharacter(GameObject obj = null)
	{
		// Fresh lists mean a second call does not keep references to the windmills and panels of
		// an earlier group.
		winds = new List<Power_Wind>();
		solars = new List<Power_Solar>();
		AsyncExperienceLoader load = GetComponentInParent<AsyncExperienceLoader>();
		GameObject group = Instantiate(obj);
        SetScale(group, 0.8f, 0.8f, 0.8f);
        SetRotation(group, 0, 0, 0);
        SetPosition(group, 0, -0.27f, 0);
		// Chained Find calls, so a missing "blackboard" child throws a NullReferenceException
		// here, before any plant is built.
		textBlackboard = group.transform.Find("blackboard").transform.Find("blackboard_text").GetComponent<TextMeshPro>();

		// Each plant follows the same steps: instantiate from the bank, parent to the group, set
		// scale, rotation and local position, add its behaviour with fromAR and mainScript set,
		// then add a box collider sized to the scaled model.
		GameObject dam = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_dam"));
		SetParent(dam, group, false);
		SetScale(dam, 0.56f, 0.56f, 0.56f);
        SetRotation(dam, 0, 180, 0);
        SetPosition(dam, -1.23f, 0, 0.61f);
		pdam = dam.AddComponent<Power_Dam>();
		pdam.fromAR = true;
		pdam.mainScript = this;
        AddBoxCollider(dam, 1.62f, 0.54f, 1.45f, new Vector3(0, 0.22f, 0.04f));

        GameObject nuclear = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_nuclear"));
        SetParent(nuclear, group, false);
        SetScale(nuclear, 0.8f, 0.8f, 0.8f);
        SetRotation(nuclear, 0, 180, 0);
        SetPosition(nuclear, 1.21f, 0.04f, 0.83f);
        pnuclear = nuclear.AddComponent<Power_Nuclear>();
        pnuclear.fromAR = true;
		pnuclear.mainScript = this;
        AddBoxCollider(nuclear, 1.87f, 0.55f, 0.62f, new Vector3(0, 0.22f, -0.04f));

		GameObject gas = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_gas"));
        SetParent(gas, group, false);
        SetScale(gas, 0.5f, 0.5f, 0.5f);
        SetRotation(gas, 0, -180f, 0);
        SetPosition(gas, 1.42f, 0.04f, -0.46f);
        pgas = gas.AddComponent<Power_Gas>();
        pgas.fromAR = true;
		pgas.mainScript = this;
        AddBoxCollider(gas, 1.96f, 0.64f, 1.08f, new Vector3(0.22f, 0, 0.04f));

		GameObject petrol = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_petrol"));
        SetParent(petrol, group, false);
        SetScale(petrol, 0.35f, 0.35f, 0.35f);
        SetRotation(petrol, 0, -90, 0);
        SetPosition(petrol, 0.77f, 0, 0.06f);
        ppetrol = petrol.AddComponent<Power_Petrol>();
        ppetrol.fromAR = true;
		ppetrol.mainScript = this;

        AddBoxCollider(petrol, 0.59f, 1.31f, 2.31f, new Vector3(0.01f, 0.57f, 0.15f));

		GameObject tilda = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_tilda"));
        SetParent(tilda, group, false);
        SetScale(tilda, 0.27f, 0.27f, 0.27f);
        SetRotation(tilda, 0, 0, 0);
        SetPosition(tilda, -0.84f, 0, -0.94f);
        ptilda = tilda.AddComponent<Power_Tilda>();
        ptilda.fromAR = true;
		ptilda.mainScript = this;

        AddBoxCollider(tilda, 1.94f, 1.11f, 1.00f, new Vector3(0, 0.47f, 0f));

        GameObject coal = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_coal"));
        SetParent(coal, group, false);
        SetScale(coal, 0.35f, 0.35f, 0.35f);
        SetRotation(coal, 0, 180, 0);
        SetPosition(coal, 0.47f, 0.04f, -0.67f);
        pcoal = coal.AddComponent<Power_Coal>();
        pcoal.fromAR = true;
		pcoal.mainScript = this;
        AddBoxCollider(coal, 1.89f, 0.89f, 1.15f, new Vector3(0.03f, 0.34f, -0.07f));

		// An empty container carries one box collider for the whole panel cluster, centred at
		// (-1.64, 0.08, -0.45). That centre lies between the panel positions, x from -1.49 to
		// -1.78 and z from -0.188 to -0.73, so a click anywhere over the cluster reaches the solar
		// click script.
		GameObject containerSolar = new GameObject("container_solar");
		SetParent(containerSolar, group, false);
        AddBoxCollider(containerSolar, 0.6f, 0.26f, 0.8f, new Vector3(-1.64f, 0.08f, -0.45f));
        Energy_Sources_Experience_Solar exSolar = containerSolar.AddComponent<Energy_Sources_Experience_Solar>();
		exSolar.mainScript = this;

		// Panels get only fromAR and a place in solars, with no mainScript or collider of their
		// own; they are driven through RunAllSolars and StopAllPlants.
		GameObject solar1 = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_solar"));
		SetParent(solar1, containerSolar, false);
		SetScale(solar1, 0.11f, 0.11f, 0.11f);
        SetRotation(solar1, 0, 90, 0);
        SetPosition(solar1, -1.49f, 0.03f, -0.44f);
		Power_Solar ppRef1 = solar1.AddComponent<Power_Solar>();
		ppRef1.fromAR = true;
		solars.Add(ppRef1);

        GameObject solar2 = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_solar"));
		SetParent(solar2, containerSolar, false);
		SetScale(solar2, 0.11f, 0.11f, 0.11f);
        SetRotation(solar2, 0, 90, 0);
        SetPosition(solar2, -1.78f, 0.03f, -0.73f);
		Power_Solar ppRef2 = solar2.AddComponent<Power_Solar>();
		ppRef2.fromAR = true;
		solars.Add(ppRef2);

		// Only three panels are created, so solars holds three entries.
		GameObject solar4 = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_solar"));
		SetParent(solar4, containerSolar, false);
		SetScale(solar4, 0.11f, 0.11f, 0.11f);
		SetRotation(solar4, 0, 90, 0);
		SetPosition(solar4, -1.78f, 0.03f, -0.188f);
		Power_Solar ppRef4 = solar4.AddComponent<Power_Solar>();
		ppRef4.fromAR = true;
		solars.Add(ppRef4);

		// Like the solar container, one collider centred at (-0.3, 0.34, 0.53) covers all four
		// windmills, whose x runs from -0.09 to -0.52 and z from 0.195 to 0.97.
		GameObject containerWind = new GameObject("container_wind");
		SetParent(containerWind, group, false);
        AddBoxCollider(containerWind, 0.74f, 0.63f, 0.85f, new Vector3(-0.3f, 0.34f, 0.53f));
		containerWind.AddComponent<Energy_Sources_Experience_Winds>().mainScript = this;
		GameObject windmill1 = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_wind"));
		SetParent(windmill1, containerWind, false);
		SetScale(windmill1, 0.2f, 0.2f, 0.2f);
        SetRotation(windmill1, 0, -135, 0);
        SetPosition(windmill1, -0.13f, 0.06f, 0.97f);
		winds.Add(windmill1.AddComponent<Power_Wind>());

		GameObject windmill2 = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_wind"));
		SetParent(windmill2, containerWind, false);
		SetScale(windmill2, 0.2f, 0.2f, 0.2f);
        SetRotation(windmill2, 0, -135, 0);
        SetPosition(windmill2, -0.52f, 0.06f, 0.76f);
		winds.Add(windmill2.AddComponent<Power_Wind>());

		GameObject windmill3 = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_wind"));
		SetParent(windmill3, containerWind, false);
		SetScale(windmill3, 0.2f, 0.2f, 0.2f);
        SetRotation(windmill3, 0, -135, 0);
        SetPosition(windmill3, -0.464f, 0.06f, 0.195f);
		winds.Add(windmill3.AddComponent<Power_Wind>());

        GameObject windmill4 = Instantiate(load.bank.GetAsset<GameObject>("/Objects/power_wind"));
		SetParent(windmill4, containerWind, false);
		SetScale(windmill4, 0.2f, 0.2f, 0.2f);
        SetRotation(windmill4, 0, -135, 0);
        SetPosition(windmill4, -0.09f, 0.06f, 0.349f);
		winds.Add(windmill4.AddComponent<Power_Wind>());

		// Added last, once every child exists, and given the blackboard text found earlier.
		// energySources is set only here, so RefreshWord3D would hit a null reference without
		// GetCharacter.
		energySources = group.AddComponent<Energy_Sources>();
		energySources.textBlackboard = textBlackboard;
		return group;
	}

	/// <summary>
	/// Halts the six single plants and then every windmill and panel in the lists, so only the
	/// source started afterwards stays active.
	/// </summary>
	public void StopAllPlants()
	{
		Debug.Log("<afla> - StopAllPlants()");
		pgas.StopGas();
		pnuclear.StopNuclear();
		pcoal.StopCoal();
		ptilda.StopTilda();
		pdam.StopDam();
		ppetrol.StopPetrol();

		foreach (Power_Wind v in winds)
			v.StopWind();
		foreach (Power_Solar v in solars)
			v.StopSolar();
	}

	public void RunAllWinds()
	{
		foreach (Power_Wind v in winds)
			v.SetMediumVelocity();
	}
	public void RunAllSolars()
	{
		foreach (Power_Solar v in solars)
			v.RunSolar();
	}

	/// <summary>
	/// Only forwards the type; the blackboard and word update happen in Energy_Sources.
	/// </summary>
	public void RefreshWord3D(TYPE_ENERGY te)
	{
        
		energySources.RefreshWord3D(te);
	}
}
