/*
 * Holds static references to a robot's part behaviours and controller objects, along with static
 * display flags. SetValues reads each part's component from the controller objects, so those must
 * be assigned before it is called. resetDisplay clears every flag.
 */
using UnityEngine;

public class Robot : Experience
{

    public static Robot_Head head;
    public static Robot_Arm_Left armLeft;
    public static Robot_Arm_Right armRight;
    public static Robot_Leg_Left legLeft;
    public static Robot_Leg_Right legRight;
    public static Robot_Buttons buttons;

    public static GameObject controller_head, controller_arm_left, controller_arm_right, controller_leg_left,
        controller_leg_right, controller_button_left, controller_button_right, controller_button_middle,
        controller_button_top, robot_buttons;

    /// <summary>
    /// These are static, so every Robot instance and any other code read and write the same flags.
    /// </summary>
    public static bool display, displayHead,
    displayArmLeft, displayArmRight,
    displayLegLeft, displayLegLeftOn,
    displayLegRight, displayLegRightOn, displayLegs;
    
    public void SetValues() {

        head = controller_head.GetComponent<Robot_Head>();
        armLeft = controller_arm_left.GetComponent<Robot_Arm_Left>();
        armRight = controller_arm_right.GetComponent<Robot_Arm_Right>();
        legLeft = controller_leg_left.GetComponent<Robot_Leg_Left>();
        legRight = controller_leg_right.GetComponent<Robot_Leg_Right>();

        // buttons refers only to the top button's component, not to the left, right or middle
        // ones.
        buttons = controller_button_top.GetComponent<Robot_Buttons>();

    }

    public static void resetDisplay() {

        display = false;

        displayHead = false;
        displayArmLeft = false;
        displayArmRight = false;
        displayLegLeft = false;
        displayLegLeftOn = false;
        displayLegRight = false;
        displayLegRightOn = false;
        displayLegs = false;

    }

}
