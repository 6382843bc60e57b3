// The scene table, continued: the prefabs that the AR experiences and challenges load from bundles (and the Resources prefabs they add), with the parts their code reads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    // An experience's prefabs by their path in the bundle (or in Resources), each part "child/child: Component Component"
    // (no path: the prefab itself; children are made in the order given, PartN where the code takes them by index only).
    static readonly Dictionary<string, string> BundleParts = new Dictionary<string, string>
    {
        ["objects/apple"] = ": SoundsHandler; Part0: Animator",
        ["objects/guitar_ar"] = ": Animator; Part0",
        ["objects/guitar_case"] = ": Animator SoundsHandler; Part0",
        ["env/guitar_environment"] = "guitar_sheets_container; guitar_environment/guitar_case_base; SightWordController",
        ["objects/camel"] = ": Animator SoundsHandler",
        ["env/elephant_environment"] = ": SoundsHandler; SightWordController (2)",
        ["objects/crocodile"] = ": Animator SoundsHandler",
        ["objects/dolphin"] = ": SoundsHandler; Part0: Animator; Part0/Part0",
        ["objects/elephant"] = ": Animator SoundsHandler",
        ["objects/flower"] = ": Animator SoundsHandler",
        ["env/flower_environment"] = ": SoundsHandler",
        ["objects/house"] = ": Animator SoundsHandler; Body_2/walls: MeshRenderer",
        ["env/house_environment"] = ": SoundsHandler Walk.Cube",
        ["objects/hippopotamus"] = ": Animator SoundsHandler",
        ["objects/igloo"] = ": Animator SoundsHandler",
        ["env/yeti_environment"] = ": SoundsHandler; yeti_environment_cave; SightWordController",
        ["objects/jaguar"] = ": Animator SoundsHandler",
        ["env/jaguar_environment"] = ": SoundsHandler; SightWordController (1); SightWordController (2)",
        ["objects/karate"] = ": Animator SoundsHandler",
        ["env/karate_environment"] = ": SoundsHandler",
        ["objects/lion"] = ": Animator SoundsHandler",
        ["objects/lizard_ar"] = ": Animator SoundsHandler; Lizard/CHAMeLEON_RIG/JOINTS/COG_Joint: LizardSwicherTextures; " +
            "Lizard/lizard_body: MeshRenderer; Lizard/lizard_eye_left: MeshRenderer; Lizard/lizard_eye_right: MeshRenderer; pleiq_cube_mask",
        ["objects/organ"] = ": SoundsHandler; keys_white_top/key_white_top_01; keys_white_top/key_white_top_02; keys_white_top/key_white_top_03; " +
            "keys_white_top/key_white_top_04; keys_white_bottom/keys_white_bottom_01; keys_white_bottom/keys_white_bottom_02; " +
            "keys_white_bottom/keys_white_bottom_03; keys_white_bottom/keys_white_bottom_04",
        ["objects/nest_chicken_01"] = ": Animator SoundsHandler",
        ["objects/nest_chicken_02"] = ": Animator SoundsHandler",
        ["objects/nest_chicken_03"] = ": Animator SoundsHandler",
        ["objects/quixote"] = ": Animator SoundsHandler Speak",
        ["env/quixote_environment"] = ": SoundsHandler",
        ["objects/robot"] = ": SoundsHandler; robot_buttons/robot_buttons: Animator; robot_buttons/robot_buttons/robot_button_left; " +
            "robot_buttons/robot_buttons/robot_button_right; robot_buttons/robot_buttons/robot_button_middle; robot_buttons/robot_buttons/robot_button_top; " +
            "robot_head: Animator; robot_arm_left: Animator; robot_arm_right: Animator; robot_leg_left/robot_leg_left: Animator; " +
            "robot_leg_left/robot_leg_left/robot_foot; robot_leg_right/robot_leg_right: Animator; robot_leg_right/robot_leg_right/robot_foot",
        ["objects/turtle_ar"] = ": Animator; JOINTS/COG_joint/particles: ParticleSystem",
        ["env/turtle_environment"] = ": SoundsHandler; Part0; Part1; Part2/Part0; Part2/Part1; Part2/Part2",
        ["objects/umbrella"] = ": SoundsHandler; Part0: Animator; SightWord",
        ["objects/windsurf"] = "Part0: Animator; Part0/Windsurf/Windsurf_table/foam: ParticleSystem",
        ["env/windsurf_environment"] = "Windsurf_Buoy; Windsurf_Buoy (1); Windsurf_Buoy (2); Windsurf_Buoy (3); Water_Cube",
        ["objects/xylophone_ar"] = ": SoundsHandler; xylophone/xylophone_bar_01; xylophone/xylophone_bar_02; xylophone/xylophone_bar_03; " +
            "xylophone/xylophone_bar_04; xylophone/xylophone_bar_05; xylophone/xylophone_bar_06; xylophone/xylophone_bar_07; xylophone/xylophone_bar_08",
        ["objects/yeti"] = ": Animator SoundsHandler; JumpDust1: ParticleSystem; JumpDust2: ParticleSystem",
        ["objects/zeppelin"] = ": Animator SoundsHandler",
        // The QUADAVIK cover's and the fair stand's characters and props, and the handwriting books' guides.
        ["objects/star"] = "star_container/Particles_Rainbow; star_container/Particle_System_Star; star_container/star_eyes; Part1",
        ["objects/cx_cal30_sytaro"] = "Part0: Animator; : SoundsHandler",
        ["objects/cx_cal12_abril"] = "Part0: Animator; : SoundsHandler",
        ["objects/cx_cal40_beto"] = "Part0: Animator; : SoundsHandler",
        ["objects/companion_gus"] = "Gus Body/companion_gus_model_animated/grp_joints/grp_jnt_scale/jnt_root/jnt_spine_01/jnt_spine_02; Gus Body/Part1; " +
            ": Companion_Gus Speak",
        ["objects/rocket_val"] = "Part0: Animator; : SoundsHandler",
        ["objects/stand_mx_2024"] = "Plane (1); ap1; : SoundsHandler",
        ["objects/spacehelmet"] = "companion_spacehelmet_model_v01/space_helmet_glass_frame",
        ["objects/planet"] = "earth/earth_clouds_1; earth/earth_clouds_2",
        ["Prefabs/Experiences/Cube In All/Hub_Button"] = "Part0: MeshRenderer; Part1; Part2; Part3: MeshRenderer",
        // The 3D colouring's grid: a row, and a template card (its picture, background, name and padlock).
        ["challenges/vis_nat_3d_coloring_1/prefabs/rowselector.prefab"] = "",
        ["challenges/vis_nat_3d_coloring_1/prefabs/uicalbenixitemgrid3dcoloring.prefab"] = ": UICalbenixItemGrid3DColoring",
        // Master Pieces' selector: a row, the blank, single and folder template cards (the folder's name bar and padlock); its
        // tool bar (the highlight, then a button a tool), colour panel and width slider.
        ["challenges/vis_kin_master_pieces_calbenix_1/prefabs/rowselector.prefab"] = "",
        ["challenges/vis_kin_master_pieces_calbenix_1/prefabs/template_draw_new.prefab"] = ": CanvasGroup UITemplateDrawOption_Calbenix",
        ["challenges/vis_kin_master_pieces_calbenix_1/prefabs/template_draw_single.prefab"] = ": UITemplateDrawOption_Calbenix",
        ["challenges/vis_kin_master_pieces_calbenix_1/prefabs/template_draw_folder.prefab"] = ": UITemplateDrawOptionFolder_Calbenix",
        ["challenges/vis_kin_master_pieces_calbenix_1/prefabs/toolbar.prefab"] = "_highlight; regular; eraser; wide; pencil; palette; size; camera",
        ["challenges/vis_kin_master_pieces_calbenix_1/prefabs/colorselector.prefab"] = "",
        ["challenges/vis_kin_master_pieces_calbenix_1/prefabs/widthselector.prefab"] = ": UI.Slider",
        // The boy whose face parts the face parts challenge names.
        ["objects/body_boy"] = "face_parts/eye; face_parts/eyebrow; face_parts/nose; face_parts/ear; face_parts/mouth; face_parts/eyelash; " +
            "face_parts/cheek; face_parts/chin; face_parts/forehead; face_parts/hair",
        // The kitchens' table, whose plate takes the plate of foods.
        ["challenges/lin_kin_kitchen_words_diphthongs_1/prefabs/kitchen.prefab"] = "Table/plate",
        ["challenges/lin_mat_syllable_kitchen_1/prefabs/kitchen.prefab"] = "Table/plate",
        // The form-new-words challenge's syllable indicator: a circle a syllable.
        ["challenges/lin_vis_form_new_words_1/prefabs/circles_indicators.prefab"] = ": ProceduralImageGroup Form_New_Words_Indicator; Part0: UI.Image; Part1: UI.Image; " +
            "Part2: UI.Image; Part3: UI.Image; Part4: UI.Image",
        ["Prefabs/Experiences/Elements/water_cube"] = ": WaterCube MeshFilter MeshRenderer BoxCollider",
        ["Prefabs/Elements/Music_Particle_System"] = ": ParticleSystem",
    };

    /// <summary>A prefab of an AR experience that BundleParts describes (its asset path in a bundle, or its Resources path).</summary>
    static GameObject BundlePrefab(string path)
    {
        string key = path.StartsWith("assets/assetbundle/") ? path.Substring("assets/assetbundle/".Length) : path;
        if (key.StartsWith("obj/realistic/"))
        {
            // A pet's realistic model: the pet (with what it requires: its animator, voice, sounds and collider) and its body.
            var pet = Template(key.Substring("obj/realistic/".Length), "PetRealistic");
            Child(pet, "Body").AddComponent<SkinnedMeshRenderer>();
            pet.GetComponent<PetRealistic>().petType = key.Contains("dog") ? PetRealistic.PetType.dog : PetRealistic.PetType.cat;
            return pet;
        }
        if (!BundleParts.TryGetValue(key, out var parts)) return null;
        // The parts are made as the scene's are, away from the scene being built.
        var saved = building.ToList();
        building.Clear();
        var prefab = Template(key.Substring(key.LastIndexOf('/') + 1));
        // An asset of a bundle belongs to no scene: it outlasts the scene that loaded its bundle (a challenge's, the Loader).
        UnityEngine.Object.DontDestroyOnLoad(prefab.transform.parent.gameObject);
        foreach (var part in parts.Split(';'))
        {
            var go = prefab;
            string[] at = part.Split(':');
            foreach (var name in at[0].Trim().Split('/', StringSplitOptions.RemoveEmptyEntries))
                go = go.transform.Find(name)?.gameObject ?? Child(go, name);
            foreach (var type in at.Length > 1 ? at[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0])
            {
                var engine = typeof(GameObject).Assembly.GetType("UnityEngine." + type);
                if (engine != null) go.AddComponent(engine);
                else Serialized(Add(go, type), 0);
            }
        }
        building.Clear();
        building.AddRange(saved);
        return prefab;
    }
}
