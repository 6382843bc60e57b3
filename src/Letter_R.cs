/*
 * Registers the letter R and builds a robot from separate body, button, head, arm and leg prefabs
 * under one empty parent. Each part that can be touched gets its own box collider and behaviour
 * component, and is stored in a static field. The display flags are cleared before building
 * starts, and the Robot component is added to the parent last.
 */
using UnityEngine;

public class Letter_R : Letter
{

    /// <summary>
    /// These are static, so each call to GetCharacter overwrites them with the newest robot's
    /// parts, and every Letter_R instance sees the same ones.
    /// </summary>
    public static GameObject controller_head, controller_arm_left, controller_arm_right, controller_leg_left, controller_leg_right, controller_button_left, controller_button_right, controller_button_middle, controller_button_top, robot_buttons;

    void Awake()
    {

        this.cha = "R";
        SetExperience("", TYPE_EXP.LETTER, WORD_FROM.TEXT_CHARACTERS);

        IncrementYPosition(0.6f);

    }

    public GameObject GetCharacter()
    {

        // Clears the static display flags first, so state left by an earlier robot does not carry
        // over into this one.
        Robot.resetDisplay();

        // This empty container ends up holding every part, so its scale and position move the
        // whole robot.
        GameObject parent = new GameObject();
        parent.name = "Robot";

        SetScale(parent, 1.2751f, 1.2751f, 1.2751f);
        SetPosition(parent, 0.0f, -0.6f, 0.03f);

        GameObject robot_body = Instantiate(GetPrefab("Cube 4/Robot_Body", "EX")) as GameObject;
        SetRotation(robot_body, 0.0f, 180.0f, 0.0f);

        robot_buttons = Instantiate(GetPrefab("Cube 4/Robot_Buttons", "EX")) as GameObject;
        SetRotation(robot_buttons, 0.0f, 180.0f, 0.0f);

        // The buttons sit two levels down, under a child named robot_buttons. If either name is
        // missing, Find returns null and the next access throws.
        controller_button_left = robot_buttons.transform.Find("robot_buttons").transform.Find("robot_button_left").gameObject;
        AddBoxCollider(controller_button_left, 0.27f, 0.32f, 0.1f);
        controller_button_left.AddComponent<Robot_Buttons>();

        controller_button_right = robot_buttons.transform.Find("robot_buttons").transform.Find("robot_button_right").gameObject;
        AddBoxCollider(controller_button_right, 0.27f, 0.32f, 0.1f);
        controller_button_right.AddComponent<Robot_Buttons>();

        controller_button_middle = robot_buttons.transform.Find("robot_buttons").transform.Find("robot_button_middle").gameObject;
        AddBoxCollider(controller_button_middle, 0.27f, 0.32f, 0.1f);
        controller_button_middle.AddComponent<Robot_Buttons>();

        controller_button_top = robot_buttons.transform.Find("robot_buttons").transform.Find("robot_button_top").gameObject;
        AddBoxCollider(controller_button_top, 0.8f, 0.2f, 0.1f);
        controller_button_top.AddComponent<Robot_Buttons>();

        GameObject robot_head = Instantiate(GetPrefab("Cube 4/Robot_Head", "EX")) as GameObject;
        SetRotation(robot_head, 0.0f, 180.0f, 0.0f);
        controller_head = robot_head.transform.Find("robot_head").gameObject;
        // The head and arm calls pass an extra vector: (0, 0.5, 0) for the head, and mirrored -0.4
        // and 0.4 on X for the left and right arms.
        AddBoxCollider(controller_head, 0.8f, 0.5f, 0.8f, new Vector3(0.0f, 0.5f, 0.0f));
        controller_head.AddComponent<Robot_Head>();

        GameObject robot_arm_left = Instantiate(GetPrefab("Cube 4/Robot_Arm_Left", "EX")) as GameObject;
        SetRotation(robot_arm_left, 0.0f, 180.0f, 0.0f);
        controller_arm_left = robot_arm_left.transform.Find("robot_arm_left").gameObject;
        AddBoxCollider(controller_arm_left, 0.86f, 0.57f, 0.78f, new Vector3(-0.4f, 0.0f, 0.0f));
        controller_arm_left.AddComponent<Robot_Arm_Left>();

        GameObject robot_arm_right = Instantiate(GetPrefab("Cube 4/Robot_Arm_Right", "EX")) as GameObject;
        SetRotation(robot_arm_right, 0.0f, 180.0f, 0.0f);
        controller_arm_right = robot_arm_right.transform.Find("robot_arm_right").gameObject;
        AddBoxCollider(controller_arm_right, 0.86f, 0.57f, 0.78f, new Vector3(0.4f, 0.0f, 0.0f));
        controller_arm_right.AddComponent<Robot_Arm_Right>();

        GameObject robot_leg_left = Instantiate(GetPrefab("Cube 4/Robot_Leg_Left", "EX")) as GameObject;
        SetRotation(robot_leg_left, 0.0f, 180.0f, 0.0f);
        // On the legs, the collider and behaviour go on the robot_foot child rather than on the
        // leg object itself.
        controller_leg_left = robot_leg_left.transform.Find("robot_leg_left").transform.Find("robot_foot").gameObject;
        AddBoxCollider(controller_leg_left, 0.31f, 0.29f, 0.74f, new Vector3(0.0f, -0.1f, -0.3f));
        controller_leg_left.AddComponent<Robot_Leg_Left>();

        // This path spells Robot_leg_Right with a lowercase l, so it must match the asset name
        // exactly.
        GameObject robot_leg_right = Instantiate(GetPrefab("Cube 4/Robot_leg_Right", "EX")) as GameObject;
        SetRotation(robot_leg_right, 0.0f, 180.0f, 0.0f);
        controller_leg_right = robot_leg_right.transform.Find("robot_leg_right").transform.Find("robot_foot").gameObject;

        AddBoxCollider(controller_leg_right, 0.31f, 0.29f, 0.74f, new Vector3(0.0f, -0.1f, -0.3f));
        controller_leg_right.AddComponent<Robot_Leg_Right>();

        // Parenting happens only after every lookup and collider is done. The static fields point
        // at children inside these instances, so they still hold after reparenting.
        SetParent(robot_body, parent, false);
        SetParent(robot_buttons, parent, false);
        SetParent(robot_head, parent, false);
        SetParent(robot_arm_left, parent, false);
        SetParent(robot_arm_right, parent, false);
        SetParent(robot_leg_left, parent, false);
        SetParent(robot_leg_right, parent, false);

        // Robot is added last, once all the parts sit under the parent that is returned.
        parent.AddComponent<Robot>();

        return parent;

    }

}
