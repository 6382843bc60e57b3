// The scene table, continued: the prefabs that the AR experiences and challenges load from bundles (and the Resources prefabs they add), with the parts their code reads.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public static partial class Scenes
{
    // An experience's prefabs by their path in the bundle (or in Resources), each part "child/child: Component Component"
    // (no path: the prefab itself; children are made in the order given, PartN where the code takes them by index only;
    // "^Name": a holder of that name put between the object and its parent, as in ChallengeObjects; "inactive": a template
    // that waits hidden).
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
        ["objects/elephant"] = ": Animator SoundsHandler MatSwap; ELEFANT_RIG/Elephant_GEO/group1/Part0",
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
            "Lizard/lizard_body: MeshRenderer; Lizard/lizard_eye_left: MeshRenderer; Lizard/lizard_eye_right: MeshRenderer; pleiq_cube_mask; " +
            "Lizard_branch; Lizard/fly; lizard_caterpillar_model_01",
        ["objects/unicorn"] = ": Animator SoundsHandler; JOINTS/COG/Particles_Rainbow; JOINTS/COG/Spine_joint2; Part1/Part0/Part0; Part1/Part0/Part1; Part1/Part0/Part2; Part1/Part0/Part3; Part1/Part0/Part4",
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
        // The books' page characters: each with its sounds and, but the rain and the pronouns' group, its animator, on itself
        // or on its model (Part0; the ghost's body inside its mover). Their environments carry their ambience's sounds (the
        // rule below).
        ["objects/airplane"] = ": Animator SoundsHandler",
        ["objects/ball"] = "",
        ["objects/clock"] = "",
        ["objects/lamp"] = "",
        ["objects/dragon"] = "Part0: Animator; : SoundsHandler",
        ["objects/frog"] = ": Animator SoundsHandler",
        ["objects/ghost"] = "Part0: Animator; Part0/Part0: Animator; : SoundsHandler",
        ["objects/ladybug"] = ": Animator SoundsHandler",
        ["objects/nnandu"] = ": Animator SoundsHandler",
        ["objects/penguin"] = ": Animator SoundsHandler",
        ["objects/pig"] = ": Animator SoundsHandler",
        ["objects/pig_cl"] = ": Animator SoundsHandler",
        ["objects/pronouns_cal20"] = ": SoundsHandler",
        ["objects/rabbit"] = ": Animator SoundsHandler",
        ["objects/rain"] = ": SoundsHandler",
        ["objects/rocket"] = "Part0: Animator; : SoundsHandler",
        ["objects/sheep"] = ": Animator SoundsHandler",
        ["objects/spider"] = ": Animator SoundsHandler",
        ["objects/witch"] = "Part0: Animator; : SoundsHandler",
        // The play button of a page's story or poem, which plays the clip it is given.
        ["Button Experience Play/button_experience_play"] = ": ButtonExperiencePlay",
        // The books' pages' characters: animated on their first child (the fish also on its child's first child, the nail
        // knocked down there) or on themselves; the butterfly's nest, whose third child goes outside the cubes' mode; the chimney's
        // cloud, which a touch copies.
        ["objects/athlete"] = ": SoundsHandler; Part0: Animator",
        ["objects/banana"] = "Part0: Animator",
        ["objects/bat"] = ": Animator SoundsHandler",
        ["objects/butterfly"] = ": Animator SoundsHandler",
        ["objects/cat"] = ": SoundsHandler; Part0: Animator",
        ["objects/chimney"] = ": SoundsHandler; cloud_chimney_touch: ParticleSystem",
        ["env/nest_environment"] = "Part0; Part1; Part2",
        ["objects/fish"] = ": SoundsHandler; Part0: Animator; Part0/Part0: Animator; " +
            "fish_container_moves/animal_fish_animation/fish_joints/animal_fish_rig_wip_01_grp_scale_joint/animal_fish_rig_wip_01_jnt_COG_01/" +
            string.Join("/", Enumerable.Range(1, 16).Select(i => "animal_fish_rig_wip_01_jnt_spine_0" + i)) + "/animal_fish_rig_wip_01_jnt_Head_01",
        ["objects/flute"] = ": SoundsHandler; Part0: Animator",
        ["objects/gorilla"] = ": SoundsHandler; Part0: Animator",
        ["objects/gramophone"] = ": SoundsHandler; Part0: Animator",
        ["objects/nail_clavo"] = ": SoundsHandler; Part0: Nail_Clavo_Move",
        ["objects/primate"] = ": SoundsHandler; Part0: Animator",
        ["objects/racquet"] = ": SoundsHandler; Part0: Animator",
        ["objects/rhino"] = ": SoundsHandler; Part0: Animator",
        ["objects/shark"] = ": Animator SoundsHandler",
        ["objects/skull"] = ": SoundsHandler; Part0: Animator",
        ["objects/sunflower"] = ": SoundsHandler; Part0: Animator",
        ["objects/tiger"] = ": SoundsHandler; Part0: Animator",
        ["objects/trumpet"] = ": Animator SoundsHandler",
        ["objects/zebra"] = ": Animator SoundsHandler",
        // The sound blackboards (their text's container in a board the code hides while loading) and the kites' game (on
        // the prefab's first child, with its syllable helper and the companion whose eyes follow the camera); the mirror
        // that the intrapersonal companion's eyes look at (its first child).
        ["Prefabs/CX/Blackboards/blackboard_sound_1"] = ": LIN_VIS_Blackboard_Sound_1; bbContainer/^Board",
        ["Prefabs/CX/Blackboards/blackboard_sound_2"] = ": LIN_VIS_Blackboard_Sound_1; bbContainer/^Board",
        ["Prefabs/CX/Blackboards/blackboard_sound_3"] = ": LIN_VIS_Blackboard_Sound_1; bbContainer/^Board",
        ["Prefabs/CX/Blackboards/blackboard_sound_4"] = ": LIN_VIS_Blackboard_Sound_1; bbContainer/^Board",
        ["Prefabs/CX/Blackboards/blackboard_sound_5"] = ": LIN_VIS_Blackboard_Sound_1; bbContainer/^Board",
        ["Prefabs/CX/lin_vis_medial_consonant_exp_1"] = "Part0: LIN_VIS_Medial_Consonant_Exp_1 SyllableController; Part0/companionObj: CompanionEyes",
        ["Prefabs/Experiences/Mirror/Mirror"] = "Part0",
        // Prefabs that experiences load from Resources with no type (Resources gives only a prefab that is there): the clouds
        // and the sun of the TLN1, TLN2 and BN3 covers, the pig's and cow's aquarium, the fair stand's new wall; the green check
        // that a counted animal (the animals' count) or object (a cube's number face) shows.
        ["Prefabs/CX/Elements/cover_tln1_clouds"] = "",
        ["Prefabs/CX/Elements/context_sun"] = "",
        ["Prefabs/Cube 2/water_cube_hippopotamus"] = "",
        ["_new_wall_fil/new_plane"] = "",
        ["Prefabs/Challenges/C4/circular_green_check"] = "",
        // The QUADAVIK cover's and the fair stand's characters and props, and the handwriting books' guides.
        ["objects/star"] = "star_container: Animator; star_container/Particles_Rainbow; star_container/Particle_System_Star; star_container/star_eyes; Part1; " +
            ": SoundsHandler CompanionEyes",
        ["objects/cx_cal30_sytaro"] = "Part0: Animator; : SoundsHandler",
        ["objects/cx_cal12_abril"] = "Part0: Animator; : SoundsHandler",
        ["objects/cx_cal40_beto"] = "Part0: Animator; : SoundsHandler",
        ["objects/cx_cal11_max"] = "Part0: Animator; : SoundsHandler",
        ["objects/cx_cal20_rex"] = "Part0: Animator; : SoundsHandler",
        // The CAL covers' rooms (one of whose variants the cover shows), the TLN and FSC covers' scenes and the props the
        // FSC covers hide or ride on, and the TLN2 cover's hot air balloon (a companion rides on its base).
        ["objects/rainbow_cover_cal"] = "Part0; Part1",
        ["objects/forest_cover_cal12"] = "Part0; Part1; Part2",
        ["objects/sports_cover_cal20"] = "Part0; Part1; Part2",
        ["objects/cover_tln1_ar"] = "Generators; tree_main",
        ["objects/cover_tln2_ar"] = "chair",
        ["objects/island"] = ": Animator SoundsHandler; Island/Coconuts; Island/Island_terrain; Island/Palm; island_coconut_model_01; SightWordController; " +
            "SightWordController (1); SightWordController (2); SightWordController (3)",
        ["objects/hot_air"] = "hotair_balloon_model_v01/balloon_base",
        ["objects/dog"] = "Part0: Animator; : SoundsHandler",
        ["prefabs/cover_tln2_hot_air_balloon_container.prefab"] = "cover_tln2_hot_air_balloon/balloon_base",
        // The bee that carries the honey on its joint; the eating scene's companion, who takes the foods.
        ["objects/bee"] = ": Animator SoundsHandler; bee_joints/grp_scale_joint/jnt_COG_01",
        ["objects/eating_cal20"] = "companion_eating_cal20: Animator SoundsHandler Speak Companion_Eating_CAL20",
        ["objects/companion_gus"] = "Gus Body/companion_gus_model_animated/grp_joints/grp_jnt_scale/jnt_root/jnt_spine_01/jnt_spine_02; Gus Body/Part1; " +
            ": Companion_Gus Speak",
        ["objects/rocket_val"] = "Part0: Animator; : SoundsHandler",
        ["objects/stand_mx_2024"] = "Plane (1); ap1; : SoundsHandler",
        ["objects/spacehelmet"] = "companion_spacehelmet_model_v01/space_helmet_glass_frame",
        ["objects/planet"] = "earth/earth_clouds_1; earth/earth_clouds_2",
        // The TLN1 cover's canvas: its vowel grid.
        ["Prefabs/UI/UICover_tln1_canvas"] = ": Cover_TLN1_Grid",
        ["Prefabs/Experiences/Cube In All/Hub_Button"] = "Part0: MeshRenderer; Part1; Part2; Part3: MeshRenderer",
        // The 3D colouring's grid: a row, and a template card (its picture, background, name and padlock).
        ["challenges/lin_vis_position_objects_1/prefabs/room.prefab"] = "Part0/Part0; Part0/Part1",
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
        // The syllables-in-space gun (Planets and Syllable2D below build its planets and syllable text).
        ["challenges/lin_vis_integration_syllables_space_1/prefabs/guncontainer.prefab"] = ": LIN_VIS_Capture_Final_Syllable_1.Gun; buttonLeft: BoxCollider; buttonRight: BoxCollider",
        ["challenges/lin_vis_found_words_qui_1/prefabs/guncontainer.prefab"] = ": LIN_VIS_Capture_Final_Syllable_1.Gun; buttonLeft: BoxCollider; buttonRight: BoxCollider",
        // The capture challenges' gun, and their word bubble (drawn; the pictures and letters it shows, its text; the qui-que words'
        // bubble too).
        ["challenges/lin_vis_capture_final_syllable_1/prefabs/guncontainer.prefab"] = ": LIN_VIS_Capture_Final_Syllable_1.Gun; buttonLeft: BoxCollider; buttonRight: BoxCollider",
        ["challenges/lin_vis_capture_final_syllable_2/prefabs/guncontainer.prefab"] = ": LIN_VIS_Capture_Final_Syllable_1.Gun; buttonLeft: BoxCollider; buttonRight: BoxCollider",
        ["challenges/lin_vis_consonantal_groups_find_fr_fl/prefabs/guncontainer.prefab"] = ": LIN_VIS_Capture_Final_Syllable_1.Gun; buttonLeft: BoxCollider; buttonRight: BoxCollider",
        ["challenges/lin_vis_consonantal_groups_read_gr/prefabs/guncontainer.prefab"] = ": LIN_VIS_Capture_Final_Syllable_1.Gun; buttonLeft: BoxCollider; buttonRight: BoxCollider",
        ["challenges/lin_vis_identify_words_start_capital_letter_1/prefabs/guncontainer.prefab"] = ": LIN_VIS_Capture_Final_Syllable_1.Gun; buttonLeft: BoxCollider; buttonRight: BoxCollider",
        ["challenges/lin_vis_space_letters_handwritten_1/prefabs/guncontainer.prefab"] = ": LIN_VIS_Capture_Final_Syllable_1.Gun; buttonLeft: BoxCollider; buttonRight: BoxCollider",
        ["challenges/lin_vis_capture_final_syllable_1/prefabs/wordbubble.prefab"] = ": MeshRenderer LIN_VIS_Capture_Final_Syllable_1.ObjectBubble",
        ["challenges/lin_vis_capture_final_syllable_2/prefabs/wordbubble.prefab"] = ": MeshRenderer LIN_VIS_Capture_Final_Syllable_1.ObjectBubble",
        ["challenges/lin_vis_consonantal_groups_find_fr_fl/prefabs/wordbubble.prefab"] = ": MeshRenderer LIN_VIS_Capture_Final_Syllable_1.ObjectBubble; Sprite: MeshRenderer",
        ["challenges/lin_vis_consonantal_groups_read_gr/prefabs/wordbubble.prefab"] = ": MeshRenderer LIN_VIS_Capture_Final_Syllable_1.ObjectBubble",
        ["challenges/lin_vis_identify_words_start_capital_letter_1/prefabs/wordbubble.prefab"] = ": MeshRenderer LIN_VIS_Capture_Final_Syllable_1.ObjectBubble; Text: TMPro.TextMeshPro",
        ["challenges/lin_vis_space_letters_handwritten_1/prefabs/wordbubble.prefab"] = ": MeshRenderer LIN_VIS_Capture_Final_Syllable_1.ObjectBubble; Sprite: MeshRenderer; Sprite2: MeshRenderer",
        ["challenges/lin_vis_found_words_qui_1/prefabs/wordbubble.prefab"] = ": MeshRenderer LIN_VIS_Capture_Final_Syllable_1.ObjectBubble",
        // The alphabet spiral's road segment (the box the rider enters, which lays the next segment; its drawn, solid segments, a
        // tunnel, the obstacle, the letters' spawn and the goal) and
        // the companion on its board.
        ["challenges/lin_vis_1_alphabet_spiral/prefabs/spiral_segment.prefab"] = ": SPI_Chunk BoxCollider; " +
            string.Join("; ", Enumerable.Range(0, 8).Select(part => $"segments/Part{part}: MeshRenderer MeshCollider")) + "; tunnels/Part0",
        ["challenges/lin_vis_1_alphabet_spiral/prefabs/companion_in_board.prefab"] = "Part0/Part0: SPI_Companion BoxCollider",
        // The memory game's card (turned over between its two faces) and the syllable it shows.
        ["challenges/lin_vis_memorice_initial_syllable_1/prefabs/rcard.prefab"] = ": LIN_VIS_Memorice_Initial_Syllable_1.RotatingCard",
        ["challenges/lin_vis_memorice_initial_syllable_1/prefabs/syllableprefab.prefab"] = ": LIN_VIS_Memorice_Initial_Syllable_1.Syllable",
        // The flock challenge's bird (the collider a touch and a face meet), its islands and clouds (drawn), and a value's cloud face.
        ["challenges/inter_kin_lead_flock_1/prefabs/albatross.prefab"] = ": Animator ALB_bird BoxCollider",
        ["challenges/inter_kin_lead_flock_1/prefabs/island1.prefab"] = ": MeshRenderer",
        ["challenges/inter_kin_lead_flock_1/prefabs/island2.prefab"] = ": MeshRenderer",
        ["challenges/inter_kin_lead_flock_1/prefabs/cloud.prefab"] = ": MeshRenderer",
        ["challenges/inter_kin_lead_flock_1/prefabs/cloud_face.prefab"] = ": BoxCollider ALB_Face",
        // The emotion machine's world: its drop area's two labels, the limit of play, the dropping spaces and their tops, and
        // the robot arm (its grab detector, three fingers, each with three helper colliders, and their centre).
        ["challenges/intra_vis_emotion_machine_1/prefabs/world.prefab"] =
            "Dropping Area/DROPPED EMOTIONS/Left/Text: TextMesh; Dropping Area/DROPPED EMOTIONS/Right/Text: TextMesh; Limit; " +
            "LEFT TOP POSITION; RIGHT TOP POSITION; Positive Emotions Space; Negative Emotions Space; Floor: BoxCollider; Left Wall: BoxCollider; Right Wall: BoxCollider; ROBOT/CollisionDetector: BoxCollider ActionOnTrigger; " +
            "ROBOT/Fingers Center; " + string.Join("; ", Enumerable.Range(1, 3).Select(f => $"ROBOT/hand_finger_{f}: Rigidbody; " +
                string.Join("; ", Enumerable.Range(1, 3).Select(c => $"ROBOT/hand_finger_{f}/Finger {f} Helper Collider {c}: BoxCollider")))),
        // The musical instruments' theatre, with its curtain.
        ["challenges/mus_vis_musical_instruments_1/prefabs/music_theatre.prefab"] = ": MusicTheatreController",
        // The ocean recycling's sea with its animals and the companion's basket (its target, border and helper colliders).
        ["challenges/nat_kin_recycle_ocean_1/prefabs/underwater_recycle.prefab"] = ": UnderwaterAnimationsStudy.UnderwaterAnimals",
        ["challenges/nat_kin_recycle_ocean_1/prefabs/underwater_basket.prefab"] = "basket_target; basket_border: MeshRenderer; colliders/ColliderHelpers",
        // The sea's animals it puts waste on (the fish above): each animated on its model (the octopus's skin tinted at night),
        // with the joints the waste hangs from.
        ["objects/turtle"] = "turtle: Animator; turtle/JOINTS/COG_joint/CHEST_joint/R_FRONT_FIN_Joint2",
        ["objects/octopus"] = "animal_octopus_animation: Animator; animal_octopus_animation/Part0: SkinnedMeshRenderer; " + string.Join("; ",
            new[] { ("L_Tentacle_A", 2), ("R_Tentacle_A", 2), ("L_Tentacle_B", 8) }.Select(t => "animal_octopus_animation/octopus_joints/" +
                "animal_octopus_rig_wip_01_grp_scale_joint/animal_octopus_rig_wip_01_jnt_COG_01/" +
                string.Join("/", Enumerable.Range(1, t.Item2).Select(i => $"animal_octopus_rig_wip_01_jnt_{t.Item1}_0{i}")))),
        ["objects/crab"] = "crab/animal_crab_animation: Animator; " + string.Join("; ", new[] { "L", "R" }.Select(side =>
            "crab/animal_crab_animation/crab_joints/animal_crab_rig_wip_01_grp_scale_joints/animal_crab_rig_wip_01_jnt_cog_01/animal_crab_rig_wip_01_jnt_Body_01/" +
            $"animal_crab_rig_wip_01_jnt_Head_01/animal_crab_rig_wip_01_jnt_{side}_Ypper_Arm_01/animal_crab_rig_wip_01_jnt_{side}_LowerArm_01")),
        // The energy challenge's power plants: the battery (its model), the cylinder that shows a plant's power (its sound, bar and
        // cells), each landscape with the place its plant is built on (the coast also the wind's other place), and the plants,
        // animated, with their sound and particles.
        ["objects/battery"] = "Part0",
        ["challenges/nat_vis_sources_energy_1/models/cylinder/cylinder.prefab"] = ": AudioSource BatterySourceEnergy; cells/Part0",
        ["challenges/nat_vis_sources_energy_1/prefabs/meadow_and_hills.prefab"] = "power_place/Part0",
        ["challenges/nat_vis_sources_energy_1/prefabs/desert.prefab"] = "power_place/Part0",
        ["challenges/nat_vis_sources_energy_1/prefabs/cannon_and_river.prefab"] = "power_place/Part0",
        ["challenges/nat_vis_sources_energy_1/prefabs/beach_coast.prefab"] = "power_place/Part0; power_place_alt/Part0",
        ["objects/power_wind"] = ": Animator SoundsHandler ParticlesHandler",
        ["objects/power_solar"] = ": Animator SoundsHandler ParticlesHandler",
        ["objects/power_dam"] = ": Animator SoundsHandler ParticlesHandler",
        ["objects/power_tilda"] = ": Animator SoundsHandler ParticlesHandler",
        // The recycling island's beach (its sand takes the residues) and a container (drawn, with its name's voice, its drawn
        // count and the collider a residue dragged over it enters).
        ["challenges/nat_kin_1_recycle/prefabs/beach_environment.prefab"] = "beach_sand: BoxCollider",
        ["challenges/nat_kin_1_recycle/prefabs/container.prefab"] = ": MeshRenderer AudioSource BoxCollider NAT_KIN_1_Recycle.Container; count_display: MeshRenderer",
        // The inclusion planet's value cloud, dragged, with its text; a citizen's faces, one for each emotion (a procedural
        // image with a star shape it may take).
        ["challenges/inter_lin_1_inclusion_values/prefabs/cloudbutton.prefab"] = ": DragUI; Text: UI.Text",
        // The first Master Pieces' selector and tools, as the Calbenix one's with its own template cards.
        ["challenges/vis_kin_1_master_pieces/prefabs/rowselector.prefab"] = "",
        ["challenges/vis_kin_1_master_pieces/prefabs/template_draw_new.prefab"] = ": CanvasGroup UITemplateDrawOption",
        ["challenges/vis_kin_1_master_pieces/prefabs/template_draw_single.prefab"] = ": UITemplateDrawOption",
        ["challenges/vis_kin_1_master_pieces/prefabs/template_draw_folder.prefab"] = ": UITemplateDrawOptionFolder",
        ["challenges/vis_kin_1_master_pieces/prefabs/toolbar.prefab"] = "_highlight; regular; eraser; wide; pencil; palette; size; camera",
        ["challenges/vis_kin_1_master_pieces/prefabs/colorselector.prefab"] = "",
        ["challenges/vis_kin_1_master_pieces/prefabs/widthselector.prefab"] = ": UI.Slider",
        // The stickers' stories' selector, as Master Pieces': a row, the template card (a button), its tool bar (the highlight,
        // then a button a tool, the stickers' with a button on it), colour panel and width slider.
        ["challenges/vis_nat_stickers_histories_1/prefabs/rowselector.prefab"] = "",
        ["challenges/vis_nat_stickers_histories_1/prefabs/template_draw_single.prefab"] = ": UI.Button UITemplateDrawOption_Stickers",
        ["challenges/vis_nat_stickers_histories_1/prefabs/toolbar.prefab"] = "_highlight; regular; eraser; wide; pencil; palette; size; camera; stickers; stickers/button: UI.Image UI.Button",
        ["challenges/vis_nat_stickers_histories_1/prefabs/colorselector.prefab"] = "",
        ["challenges/vis_nat_stickers_histories_1/prefabs/widthselector.prefab"] = ": UI.Slider",
        // The weights' balance robot (animated, with the collider, named robot, that a bubble dropped on it meets), its cards
        // (buttons) and the bubbles that are dragged onto the balance (each a body: the balance's collision and a press on the
        // object it holds reach the bubble).
        ["challenges/mat_vis_comparing_weights_1/prefabs/balancerobot.prefab"] = ": Animator Comparing_Weights_Robot; robot: BoxCollider",
        ["challenges/mat_vis_comparing_weights_1/prefabs/ui/cardweight.prefab"] = ": UI.Button Comparing_Weights_Card",
        ["challenges/mat_vis_comparing_weights_1/prefabs/bubbledrag.prefab"] = ": SphereCollider Rigidbody Comparing_Weights_Bubble",
        // The rings' environment (its particles and three zones of three places for the towers), its arrow and the fitted ring
        // (drawn).
        ["challenges/mat_vis_1_rings/prefabs/enviroment.prefab"] = "Particle_RING: ParticleSystem; Particle_TOWER: ParticleSystem; " +
            "Zones/Zone0/Part0; Zones/Zone0/Part1; Zones/Zone0/Part2; Zones/Zone1/Part0; Zones/Zone1/Part1; Zones/Zone1/Part2; Zones/Zone2/Part0; Zones/Zone2/Part1; Zones/Zone2/Part2",
        ["challenges/mat_vis_1_rings/prefabs/arrow.prefab"] = "",
        ["challenges/mat_vis_1_rings/prefabs/ring_fit.prefab"] = ": MeshRenderer",
        // The sets' hubs' and the consonant grids' padlock over a card not yet open.
        ["challenges/mat_vis_sets_hub_sum/prefabs/cardlocked.prefab"] = "",
        ["challenges/mat_vis_sets_hub_subtraction/prefabs/cardlocked.prefab"] = "",
        ["challenges/lin_vis_grid_initial_consonantal_1/prefabs/cardlocked.prefab"] = "",
        ["challenges/lin_vis_grid_final_consonantal_1/prefabs/cardlocked.prefab"] = "",
        ["challenges/lin_vis_grid_medial_consonantal_1/prefabs/cardlocked.prefab"] = "",
        ["challenges/lin_vis_grid_positions_consonantal/prefabs/cardlocked.prefab"] = "",
        // The LIN_VIS challenges' letter boxes, letters, sub-text and number cards, and the timer's clock and letters.
        ["challenges/lin_vis_sound_consonantal_cards_1/prefabs/letterbox.prefab"] = ": ChallengeLetterBlock",
        ["challenges/lin_vis_vocal_medial_final_filling_1/prefabs/letter.prefab"] = ": Medial_Final_Filling_Letter; paintBrush: UI.Image",
        ["challenges/lin_vis_vocal_medial_final_filling_1/prefabs/vowel.prefab"] = ": UI.Image UI.Button Medial_Final_Filling_Vowel",
        ["challenges/lin_vis_sound_consonantal_cards_1/en/prefabs/numbercard.prefab"] = ": BoxCollider2D Sound_Consonantal_Card_Number; m_background: UI.Shadow; Borders: UI.ProceduralImage.ProceduralImage",
        ["challenges/lin_vis_sound_consonantal_cards_1/es/prefabs/numbercard.prefab"] = ": BoxCollider2D Sound_Consonantal_Card_Number; m_background: UI.Shadow; Borders: UI.ProceduralImage.ProceduralImage",
        ["challenges/lin_vis_sound_consonantal_cards_1/pt/prefabs/numbercard.prefab"] = ": BoxCollider2D Sound_Consonantal_Card_Number; m_background: UI.Shadow; Borders: UI.ProceduralImage.ProceduralImage",
        ["challenges/lin_vis_manipulation_integration_syllabic_1/prefabs/piece.prefab"] = ": AudioSource BoxCollider2D Manipulation_Integration_Syllabic_DragPiece",
        ["challenges/lin_vis_manipulation_integration_syllabic_1/prefabs/subtextcard.prefab"] = ": AudioSource Manipulation_Integration_Syllabic_SubText",
        ["challenges/lin_vis_information_integration_cards_1/prefabs/numbercard.prefab"] = ": BoxCollider2D Information_Integration_Number; m_background: UI.Shadow",
        ["challenges/lin_vis_information_integration_cards_fsc_mx/prefabs/numbercard.prefab"] = ": BoxCollider2D Information_Integration_Number; m_background: UI.Shadow",
        ["challenges/lin_vis_initial_consonant_timer_1/prefabs/lettercard.prefab"] = "",
        ["challenges/lin_vis_initial_consonant_timer_1/clock.prefab"] = ": Animator SoundsHandler ClockBehaviour",
        ["challenges/lin_vis_initial_consonant_timer_1/letter_b.prefab"] = ": MeshRenderer",
        ["challenges/lin_vis_initial_consonant_timer_1/letter_f.prefab"] = ": MeshRenderer",
        ["challenges/lin_vis_initial_consonant_timer_1/letter_r.prefab"] = ": MeshRenderer",
        ["challenges/lin_vis_riddle_1/park.prefab"] = "",
        // The word and bucket prefabs of the LIN_VIS sorting challenges.
        ["challenges/lin_vis_recognize_words_number_syllables_1/word.prefab"] = ": UI.Image BoxCollider2D LIN_KIN_Classify_Words_Syllables_Word",
        ["challenges/lin_vis_recognize_words_number_syllables_1/bucket.prefab"] = ": UI.Image BoxCollider2D UI.Button LIN_KIN_Classify_Words_Syllables_Bucket",
        ["challenges/lin_vis_read_words_f_1/word.prefab"] = ": UI.Image BoxCollider2D LIN_KIN_Classify_Words_Syllables_Word",
        ["challenges/lin_vis_read_words_f_1/bucket.prefab"] = ": UI.Image BoxCollider2D UI.Button LIN_KIN_Classify_Words_Syllables_Bucket",
        ["challenges/lin_kin_classify_words_syllables_1/word.prefab"] = ": UI.Image BoxCollider2D LIN_KIN_Classify_Words_Syllables_Word",
        ["challenges/lin_kin_classify_words_syllables_1/bucket.prefab"] = ": UI.Image BoxCollider2D UI.Button LIN_KIN_Classify_Words_Syllables_Bucket",
        ["challenges/lin_kin_classify_words_syllables_2/word.prefab"] = ": UI.Image BoxCollider2D LIN_KIN_Classify_Words_Syllables_Word",
        ["challenges/lin_kin_classify_words_syllables_2/bucket.prefab"] = ": UI.Image BoxCollider2D UI.Button LIN_KIN_Classify_Words_Syllables_Bucket",
        // The boy whose face parts the face parts challenge names (and whose body parts the body parts challenge names).
        ["objects/body_boy"] = "face_parts/eye; face_parts/eyebrow; face_parts/nose; face_parts/ear; face_parts/mouth; face_parts/eyelash; " +
            "face_parts/cheek; face_parts/chin; face_parts/forehead; face_parts/hair; " +
            "body_parts/leg; body_parts/foot; body_parts/knee; body_parts/elbow; body_parts/wrist; body_parts/ankle; body_parts/thumb; body_parts/chest",
        // The body parts' dragged word; the r words' and gender words' word and bucket.
        ["challenges/lin_vis_body_parts_1/prefabs/bodypartdrag.prefab"] = ": UI.Image BoxCollider2D UniversalDragNDrop LIN_VIS_Body_Parts_BodyPieceDrag",
        ["challenges/lin_vis_recognize_strong_soft_r_2/prefabs/word.prefab"] = ": UI.Image BoxCollider2D UniversalDragNDrop SSR2_Word",
        ["challenges/lin_vis_recognize_strong_soft_r_2/prefabs/bucket.prefab"] = ": UI.Image BoxCollider2D UI.Button SSR2_Bucket",
        ["challenges/lin_vis_use_gender_words_1/prefabs/word.prefab"] = ": UI.Image BoxCollider2D UniversalDragNDrop UGW_Word",
        ["challenges/lin_vis_use_gender_words_1/prefabs/bucket.prefab"] = ": UI.Image BoxCollider2D UGW_Bucket",
        // The colour mixer's buckets (the transparent one fills its paint; the paint bucket's parts and the drop are drawn)
        // and its dragged UI bucket (drawn from its camera); the step drawing's row and object card.
        ["challenges/vis_mat_color_mixer_1/bucket/bucket_transparent.prefab"] = ": EmptyBucket; paint/Part0: MeshRenderer",
        ["challenges/vis_mat_color_mixer_1/bucket/bucket_paint.prefab"] = "Part0: MeshRenderer",
        ["challenges/vis_mat_color_mixer_1/gout/paint_gout.prefab"] = ": MeshRenderer",
        ["challenges/vis_mat_color_mixer_1/prefab/bucket.prefab"] = ": UI.RawImage BoxCollider2D VIS_MAT_BucketDrag",
        // The minigame's shapes: drawn in the colour each is given, with the collider a tap meets.
        ["challenges/vis_mat_color_mixer_1/prefab/box.prefab"] = ": MeshRenderer BoxCollider",
        ["challenges/vis_mat_color_mixer_1/prefab/cone.prefab"] = ": MeshRenderer BoxCollider",
        ["challenges/vis_mat_color_mixer_1/prefab/cube.prefab"] = ": MeshRenderer BoxCollider",
        ["challenges/vis_mat_color_mixer_1/prefab/cylinder.prefab"] = ": MeshRenderer BoxCollider",
        ["challenges/vis_mat_color_mixer_1/prefab/donut.prefab"] = ": MeshRenderer BoxCollider",
        ["challenges/vis_mat_color_mixer_1/prefab/mid_sphere.prefab"] = ": MeshRenderer BoxCollider",
        ["challenges/vis_mat_color_mixer_1/prefab/pyramid_1.prefab"] = ": MeshRenderer BoxCollider",
        ["challenges/vis_mat_color_mixer_1/prefab/pyramid_2.prefab"] = ": MeshRenderer BoxCollider",
        ["challenges/vis_mat_color_mixer_1/prefab/sphere.prefab"] = ": MeshRenderer BoxCollider",
        ["challenges/vis_mat_color_mixer_2/bucket/bucket_transparent.prefab"] = ": EmptyBucket; paint/Part0: MeshRenderer",
        ["challenges/vis_mat_color_mixer_2/bucket/bucket_paint.prefab"] = "Part0: MeshRenderer",
        ["challenges/vis_mat_color_mixer_2/gout/paint_gout.prefab"] = ": MeshRenderer",
        ["challenges/vis_mat_color_mixer_2/prefab/bucket.prefab"] = ": UI.RawImage BoxCollider2D VIS_MAT_BucketDrag",
        // The pets' vet: its room.
        ["challenges/vis_nat_pet_take_care_1/world_3d_vet.prefab"] = "",
        // The pets' feeding world: the food bag that pours, the scale that it fills, the ball, and what shows in its second phase.
        // The pets' feeding's world; its ball, which the child throws, is a body; the ball and the bag carry the colliders a touch meets.
        ["challenges/vis_nat_feed_pet_1/feed_pet_world.prefab"] = ": Feed_Pet_World; ball: Rigidbody SphereCollider; food: BoxCollider; floor: BoxCollider",
        // The pets' bath: its world's shower, a particle system that the challenge finds by name.
        ["challenges/inter_nat_home_shower_1/world_bath.prefab"] = "shower: ParticleSystem",
        ["challenges/vis_mat_step_drawing_1/prefabs/rowselector.prefab"] = "",
        // The Magic Words' companion's room, by day and by night: its skies, its bed's covers and its lamp, which turns off.
        ["challenges/inter_lin_1_magic_words/companionroom/challenge_interpersonal_room_day.prefab"] = RoomParts,
        ["challenges/inter_lin_1_magic_words/companionroom/challenge_interpersonal_room_night.prefab"] = RoomParts,
        // The clay's grid row and model card, its models (the steps of their parts), a clay stick and its touch's sparkle.
        ["challenges/kin_vis_modeling_clay_1/prefabs/rowselector.prefab"] = "",
        ["challenges/kin_vis_modeling_clay_1/prefabs/uicalbenixitemgridoptionmodeling.prefab"] = ": UICalbenixItemGridOptionModeling",
        ["challenges/kin_vis_modeling_clay_1/prefabs/claysticks/clay_apla1.prefab"] = ": MeshRenderer",
        ["challenges/kin_vis_modeling_clay_1/prefabs/particles/clayhighlight.prefab"] = ": ParticleSystem",
        ["challenges/kin_vis_modeling_clay_1/prefabs/experiences/ladybug.prefab"] = ": ClayExperienceSteps",
        ["challenges/kin_vis_modeling_clay_1/prefabs/experiences/snail.prefab"] = ": ClayExperienceSteps",
        ["challenges/kin_vis_modeling_clay_1/prefabs/experiences/bee.prefab"] = ": ClayExperienceSteps",
        ["challenges/vis_mat_step_drawing_1/prefabs/uicalbenixitemgridstepdrawing.prefab"] = ": CanvasGroup CalbenixStepDrawingItem",
        // The kitchens' table, whose plate takes the plate of foods.
        ["challenges/lin_kin_kitchen_words_diphthongs_1/prefabs/kitchen.prefab"] = "Table/plate",
        ["challenges/lin_mat_syllable_kitchen_1/prefabs/kitchen.prefab"] = "Table/plate",
        // The form-new-words challenge's syllable indicator: a circle a syllable.
        ["challenges/lin_vis_form_new_words_1/prefabs/circles_indicators.prefab"] = ": ProceduralImageGroup Form_New_Words_Indicator; Part0: UI.Image; Part1: UI.Image; " +
            "Part2: UI.Image; Part3: UI.Image; Part4: UI.Image",
        ["Prefabs/Experiences/Elements/water_cube"] = ": WaterCube MeshFilter MeshRenderer BoxCollider",
        ["Prefabs/Elements/Music_Particle_System"] = ": ParticleSystem",
        // The notes runner's road chunk (moving, its drawn road), and the scene's assets with the music particles.
        ["challenges/mus_vis_1_notes_runner/prefabs/music_road_chunk.prefab"] = ": RUN_Chunk; MusicalRoadChunk: MeshRenderer",
        ["challenges/mus_vis_1_notes_runner/prefabs/scene_assets.prefab"] = "fx_music: ParticleSystem",
        // The runner's obstacles, each with the collider the companion runs into.
        ["challenges/mus_vis_1_notes_runner/prefabs/music_cone.prefab"] = ": BoxCollider",
        ["challenges/mus_vis_1_notes_runner/prefabs/music_box.prefab"] = ": BoxCollider",
        ["challenges/mus_vis_1_notes_runner/prefabs/music_frame.prefab"] = ": BoxCollider",
        // The pets' runner's coin (its script, with the light it shows at night), power-ups and obstacles, each with the collider
        // the player's trigger meets (their tags below).
        ["challenges/kin_vis_runner_pets_1/prefabs/coin.prefab"] = ": BoxCollider KIN_VIS_Runner_Coin",
        ["challenges/kin_vis_runner_pets_1/prefabs/powerup_dog.prefab"] = ": BoxCollider",
        ["challenges/kin_vis_runner_pets_1/prefabs/powerup_cat.prefab"] = ": BoxCollider",
        ["challenges/kin_vis_runner_pets_1/prefabs/obstacles/rock_1.prefab"] = ": BoxCollider",
        ["challenges/kin_vis_runner_pets_1/prefabs/obstacles/bike.prefab"] = ": BoxCollider",
        ["challenges/kin_vis_runner_pets_1/prefabs/obstacles/bin.prefab"] = ": BoxCollider",
        ["challenges/kin_vis_runner_pets_1/prefabs/obstacles/fence.prefab"] = ": BoxCollider",
        ["challenges/kin_vis_runner_pets_1/prefabs/obstacles/logs.prefab"] = ": BoxCollider",
        ["challenges/kin_vis_runner_pets_1/prefabs/obstacles/fence-broken.prefab"] = ": BoxCollider",
        // The claw machine's world: its claw (animated, its collider and cable) and the box and creature templates, hidden (a
        // box painted on its drawn part, with its name; a creature drawn, falling, with its word), and its floor.
        ["challenges/lin_kin_machine_words_1/prefabs/3dworld.prefab"] = ": Machine_3DWorld; m_claw: Animator BoxCollider LineRenderer; m_box: inactive Machine_Box; m_box/box: MeshRenderer; " +
            "m_char: inactive Machine_Char MeshRenderer Rigidbody BoxCollider; m_char/Text: TextMesh; floor: BoxCollider",
        // The monster of letters (its voice, mouth, bubbles and crumbs, and the hint bubble on its spine joint) and its cookies (the
        // collider the touch and the drop's ray meet, and the letter's text in a holder).
        ["challenges/lin_vis_1_monster_letters/prefabs/phonetic_alphabet_monster_01.prefab"] = ": MonsterOfCookies AudioSource Animator BoxCollider2D; MouthInside; " +
            "Color Bubble Particles: AudioSource; Color Bubble Particles/Particle System 1: ColorBubblesParticles; Color Bubble Particles/Particle System 2: ColorBubblesParticles; " +
            "Crumb Particles: ColorBubblesParticles; Character_cookie_monster_rig_wip_03:grp_RIG_cookie_monster/Character_cookie_monster_rig_wip_03:grp_joint/" +
            "Character_cookie_monster_rig_wip_03:grp_scale_joint/Character_cookie_monster_rig_wip_03:jnt_COG_01/Character_cookie_monster_rig_wip_03:jnt_spine_01/HelpingBubble: ActionOnMouseEvents3D",
        ["challenges/lin_vis_1_monster_letters/prefabs/phonetic_alphabet_cookie.prefab"] = ": Drag3DSimple RotateObject BoxCollider2D; Part0/Part0: TextMesh MeshRenderer",
        ["challenges/lin_vis_1_monster_letters/prefabs/phonetic_alphabet_cookie_square.prefab"] = ": Drag3DSimple RotateObject BoxCollider2D; Part0/Part0: TextMesh MeshRenderer",
        ["challenges/lin_vis_1_monster_letters/prefabs/phonetic_alphabet_cookie_star.prefab"] = ": Drag3DSimple RotateObject BoxCollider2D; Part0/Part0: TextMesh MeshRenderer",
    };

    /// <summary>A syllable of the syllables-in-space word: a text that sounds when touched, over its blank's line.</summary>
    static GameObject Syllable2D()
    {
        var syllable = Template("Syllable2D");
        syllable.AddComponent<UnityEngine.UI.Text>();
        syllable.AddComponent<InteractiveElement>().audioSource = syllable.AddComponent<AudioSource>();
        Child(syllable, "line").AddComponent<UnityEngine.UI.Image>();
        return syllable;
    }

    /// <summary>
    /// The syllables-in-space planets, one for each word the challenge keys by planet id, each with its 3D syllable: around the
    /// camera, an eighth of a turn apart and ten units away, each syllable on its planet's side that faces the camera.
    /// </summary>
    static GameObject Planets()
    {
        var planets = Template("Planets");
        var ids = new[] { "earth", "mars", "mercury", "venus", "jupiter", "saturn", "neptune", "uranus" };
        for (int i = 0; i < ids.Length; i++)
        {
            var planet = Child(planets, ids[i]).AddComponent<LIN_VIS_Integration_Syllables_Space_1.Planet>();
            planet.id = ids[i];
            var away = Quaternion.Euler(0, i * 45f, 0) * Vector3.forward;
            planet.transform.localPosition = away * 10f;
            planet.syllable = Child(planet.gameObject, "Syllable").AddComponent<LIN_VIS_Integration_Syllables_Space_1.Syllable3D>();
            planet.syllable.transform.localPosition = -away * planet.radius * 0.75f;
        }
        return planets;
    }

    /// <summary>A prefab of an AR experience or a challenge that BundleParts describes (its asset path in a bundle, or its Resources path).</summary>
    const string RoomParts = "BG_Day; BG_Night; bed_mattress_cover_normal; bed_mattress_cover_sleeping; Lamp: Turnoffable";

    static GameObject BundlePrefab(string path)
    {
        var prefab = BuildBundlePrefab(path.StartsWith("assets/assetbundle/") ? path.Substring("assets/assetbundle/".Length) : path);
        // An asset of a bundle belongs to no scene: it outlasts the scene that loaded its bundle (a challenge's, the Loader).
        if (prefab != null) UnityEngine.Object.DontDestroyOnLoad(prefab.transform.parent.gameObject);
        // Its buttons, wired as the prefab's inspector wires them.
        if (prefab != null) Wire(prefab.GetComponentsInChildren<MonoBehaviour>(true));
        return prefab;
    }

    static GameObject BuildBundlePrefab(string key)
    {
        // Resources' AssetBundle/Objects folder holds the objects' bundles' prefabs (the experiences load them with no type):
        // each as its bundle gives it.
        if (key.StartsWith("AssetBundle/Objects/"))
            return BuildBundlePrefab("objects/" + key.Substring("AssetBundle/Objects/".Length)) ?? Template(key.Substring("AssetBundle/Objects/".Length));
        if (key.StartsWith("obj/realistic/"))
        {
            // A pet's realistic model: the pet (with what it requires: its animator, voice, sounds and collider), its body and its
            // parts.
            var pet = Template(key.Substring("obj/realistic/".Length), "PetRealistic");
            Child(pet, "Body").AddComponent<SkinnedMeshRenderer>();
            pet.GetComponent<PetRealistic>().petType = key.Contains("dog") ? PetRealistic.PetType.dog : PetRealistic.PetType.cat;
            // It follows nothing until the code gives it something to follow.
            UnityEngine.Object.DestroyImmediate(pet.GetComponent<PetRealistic>().followObject.gameObject);
            // Its parts that the vet's challenge points at, each a place on the body.
            pet.AddComponent<PetRealisticDragPoints>().petPoints = ((PetRealisticDragPoints.Point[])System.Enum.GetValues(typeof(PetRealisticDragPoints.Point)))
                .Select(point => new PetRealisticPoint { point = point, pointTransform = Child(pet, point.ToString()).transform }).ToArray();
            return pet;
        }
        if (System.Text.RegularExpressions.Regex.IsMatch(key, "^challenges/mat_vis_\\d_(sum|subtraction)_sets/prefabs/(group2?|plus)\\.prefab$"))
        {
            // The sets' challenges (each level its bundle): a group card (its number, picture, line to the answer, glow, check
            // and answer) and the operator's sign; both rounded cards. A number card is dropped on the group's number box,
            // which carries the collider its trigger meets (the box takes the group's value as its name).
            string name = System.IO.Path.GetFileNameWithoutExtension(key);
            var card = Template(char.ToUpper(name[0]) + name.Substring(1), name == "plus" ? null : "Sum_Sets_Group");
            card.AddComponent<ProceduralImageGroup>();
            if (card.GetComponent<Sum_Sets_Group>() is Sum_Sets_Group group)
            {
                UnityEngine.Object.DestroyImmediate(group.m_boxCollider2D.gameObject);
                group.m_boxCollider2D = group.m_rectTransform.gameObject.AddComponent<BoxCollider2D>();
            }
                return card;
        }
        var tower = System.Text.RegularExpressions.Regex.Match(key, "^challenges/mat_vis_1_rings/prefabs/towers/ring_tower_(\\d+)\\.prefab$");
        if (tower.Success)
        {
            // A ring tower: as many drawn segments as its number, its drawn number and the trigger its rings fit on, which
            // stands as high as the companion's aim (the ray the rings' challenge casts on the towers' layer).
            var built = Template("ring_tower_" + tower.Groups[1].Value);
            var box = built.AddComponent<BoxCollider>();
            box.isTrigger = true;
            box.center = new Vector3(0, 3, 0);
            box.size = new Vector3(1, 6, 1);
            built.layer = LayerMask.NameToLayer("Tower");
            Parts(Child(built, "tower_segments"), int.Parse(tower.Groups[1].Value));
            Child(built, "number").AddComponent<MeshRenderer>();
            built.AddComponent<RIN_Tower>();
            return built;
        }
        if (key == "challenges/mat_vis_1_rings/prefabs/ring_trow.prefab")
        {
            // The thrown ring, drawn, with the collider and the (kinematic) body a tower's trigger meets (it finds its challenge
            // itself; the bundle is loaded before the challenge is).
            var ring = Template("ring_trow");
                ring.AddComponent<MeshRenderer>();
            ring.AddComponent<SphereCollider>();
            ring.AddComponent<Rigidbody>().isKinematic = true;
            ring.AddComponent<RIN_Ring>();
            return ring;
        }
        if (key == "challenges/mat_nat_1_cells/prefabs/cell.prefab")
        {
            // A cell (a drawn sprite with its collider and body, which floats: it drifts in the camera's plane, Mover.cs) that
            // moves, squishes and turns, is dragged and merges with the cell it touches, showing its plus sign; its number is a
            // 3D text.
            var cell = Template("cell");
            foreach (var type in new[] { typeof(SpriteRenderer), typeof(SphereCollider), typeof(Rigidbody), typeof(Cells.CollisionDetector),
                                         typeof(Cells.DragObject), typeof(Cells.Mover), typeof(Cells.SquishAndRotate) })
                cell.AddComponent(type);
            cell.GetComponent<Rigidbody>().useGravity = false;
            cell.GetComponent<Cells.CollisionDetector>().cellPlusSignPrefab = Template("CellPlusSign");
            Child(cell, "Number").AddComponent<TextMesh>();
            return cell;
        }
        if (key == "challenges/kin_vis_runner_pets_1/prefabs/road.prefab")
        {
            // The pets' runner's road segment (it finds its challenge itself): its scenery, one object it may show, and the
            // place of its obstacles.
            var road = Template("road", "KIN_VIS_Runner_Road");
            Child(road.GetComponent<KIN_VIS_Runner_Road>().enviroments.gameObject, "Part0");
            // Its ground, a segment's length (3) and the lanes' width, whose collider the player's ray down meets (its parent is
            // the segment, KIN_VIS_Runner_Player.cs:220-223).
            Child(road, "ground").AddComponent<BoxCollider>().size = new Vector3(3, 0.1f, 3);
            road.transform.Find("ground").gameObject.layer = LayerMask.NameToLayer("Road");
            return road;
        }
        if (key.StartsWith("challenges/lin_vis_integration_syllables_space_1/prefabs/syllable2d")) return Syllable2D();
        if (key.StartsWith("challenges/lin_vis_integration_syllables_space_1/prefabs/planets")) return Planets();
        // The FSC stories' answer option (its letter, text, picture and marks); the challenge sets itself as each copy's owner.
        if (key.StartsWith("challenges/lin_vis_stories_fsc_") && key.EndsWith("/prefabs/uistorieoptionfsc.prefab")) return Template("uistorieoptionfsc", "UIStorieOptionFSC");
        if (!BundleParts.TryGetValue(key, out var parts))
        {
            // The funny faces' halves, UI parts; the ocean's waste, which falls and is dragged; the island's residues, drawn;
            // an experience's environment, with the sounds of its ambience; the notes runner's 3D letters, drawn; the realistic pets'
            // effects (PetRealistic.PlayEffect loads "effect_" and the effect's name from Resources), each a particle system; the
            // citizens' faces.
            if (key.StartsWith("challenges/intra_vis_1_creation_emotions/prefabs/")) parts = ": UI.ProceduralImage.ProceduralImage FadingUI";
            else if (key.StartsWith("challenges/nat_kin_recycle_ocean_1/prefabs2/")) parts = ": Rigidbody BoxCollider DragWasteObject";
            else if (key.StartsWith("challenges/nat_kin_1_recycle/prefabs/recycling_")) parts = ": MeshRenderer";
            else if (key.StartsWith("env/")) parts = ": SoundsHandler";
            else if (key.StartsWith("challenges/mus_vis_1_notes_runner/yellow3d/")) parts = ": MeshRenderer";
            else if (key.StartsWith("Prefabs/Particle Effects/effect_")) parts = ": ParticleSystem";
            // The word searches' card of a found word (its picture, its name's sound).
            else if (key.StartsWith("challenges/lin_kin_discover_words_start_letter_") && key.EndsWith("/wordcard.prefab")) parts = ": UI.Image AudioSource";
            // The emotion machine's toys: each a body that the robot's hand grabs (its detector reports the body's object).
            else if (key.StartsWith("challenges/intra_vis_emotion_machine_1/emotions/")) parts = ": Rigidbody BoxCollider EmotionShape3D";
            else if (key.StartsWith("Prefabs/Emotions/") && !key.Contains("hair"))
                parts = ": UI.ProceduralImage.ProceduralImage ProceduralImageResponsiveBorder FaceExpressionUICreator; starShapeContainer: UI.Image";
            else return null;
        }
        // The parts are made as the scene's are, away from the scene being built.
        var saved = building.ToList();
        building.Clear();
        var prefab = Template(System.IO.Path.GetFileNameWithoutExtension(key));
        foreach (var part in parts.Split(';'))
        {
            var go = prefab;
            // (A name may hold a colon, as a rig's joints do: the components follow ": ".)
            string[] at = part.Split(": ");
            foreach (var name in at[0].Trim().Split('/', StringSplitOptions.RemoveEmptyEntries))
                go = name.StartsWith("^") ? Holder(go, name.Substring(1)) : go.transform.Find(name)?.gameObject ?? Child(go, name);
            foreach (var type in at.Length > 1 ? at[1].Split(' ', StringSplitOptions.RemoveEmptyEntries) : new string[0])
                if (type == "inactive") go.SetActive(false);
                else Carry(go, type);
        }
        building.Clear();
        building.AddRange(saved);
        // The elephant's two looks (MatSwap), the second of which the TLN1 cover gives its first elephant.
        if (prefab.GetComponent<MatSwap>() is MatSwap looks) looks.materials = new[] { new Material((Shader)null), new Material((Shader)null) };
        // The body parts' dragged word meets the body's slots, which lie on a layer of their own, with its ray; its text fills it.
        if (prefab.GetComponent<LIN_VIS_Body_Parts_BodyPieceDrag>() is LIN_VIS_Body_Parts_BodyPieceDrag bodyWord) { bodyWord.layerMask = 1 << LayerMask.NameToLayer("BodyPart"); Filled(bodyWord); }
        // The syllables-in-space and capture challenges' gun's two buttons, each touched on its collider, at its lower left and
        // right (it stands 0.017 ahead of the camera), where the camera shows them.
        if (key.EndsWith("/prefabs/guncontainer.prefab") && prefab.GetComponent<LIN_VIS_Capture_Final_Syllable_1.Gun>() is var gun)
            foreach (var (button, x) in new[] { (gun.buttonLeft, -0.006f), (gun.buttonRight, 0.006f) })
            {
                button.transform.localPosition = new Vector3(x, -0.005f, 0);
                button.GetComponent<BoxCollider>().size = Vector3.one * 0.003f;
            }
        // The weights' bubble floats.
        if (prefab.GetComponent<Comparing_Weights_Bubble>() is Comparing_Weights_Bubble weightsBubble) weightsBubble.GetComponent<Rigidbody>().useGravity = false;
        // The claw machine's creature shows its word on its text; the claw's ray takes what is tagged HIT (Machine_Claw.cs:76).
        if (prefab.GetComponentInChildren<Machine_Char>(true) is Machine_Char creature)
        {
            creature.texts = creature.GetComponentsInChildren<TextMesh>(true);
            creature.tag = "HIT";
            // The machine's floor, on which the creatures fall: its top under where they come in (a place the repository does not name).
            var floor = prefab.transform.Find("floor").GetComponent<BoxCollider>();
            (floor.center, floor.size) = (new Vector3(0, -1, 0), new Vector3(4, 1, 2));
            // They come in a unit over it, under the claw's box (its top, y 2, Machine_Claw.cs:25), in the code's four columns a
            // quarter apart (Machine_3DWorld.cs:90-109) centred under the claw's start; each a fifth of a column wide, so
            // that those that land on another roll off onto the floor beside it (sizes the repository does not name).
            prefab.GetComponent<Machine_3DWorld>().charSpawnPos.localPosition = new Vector3(-0.375f, 0.5f, 0);
            creature.GetComponent<BoxCollider>().size = Vector3.one * 0.05f;
        }
        // Gus shows what he holds: his animator is in the state of showing an object, the only state of his that the code
        // waits for (the phonemic synthesis; the stand-in's animator enters no state from a trigger).
        if (prefab.GetComponent<Companion_Gus>() is Companion_Gus gus) gus.m_animator.Play("showing_object");
        // The emotion machine's world: the drop spaces' tops, left (positive) and right (negative) of the arm's top and front
        // (RoboticArmController.cs:30-31), and the limit of play over where the toys are thrown in (up to 20 high).
        if (key == "challenges/intra_vis_emotion_machine_1/prefabs/world.prefab")
        {
            prefab.transform.Find("LEFT TOP POSITION").position = new Vector3(-3, 7, 7);
            prefab.transform.Find("RIGHT TOP POSITION").position = new Vector3(3, 7, 7);
            prefab.transform.Find("Limit").position = new Vector3(0, 20, 0);
            // The arm at its top, its grab detector a trigger, on while it goes down (RoboticArmController.cs:158, :374); the machine's floor, 12 wide, on which the toys fall, its top 1
            // under the arm's bottom (RoboticArmController.cs:29-30), between two walls that keep the toys on it; the fingers,
            // which joints hold to the arm in Unity, take no gravity here.
            prefab.transform.Find("ROBOT").position = new Vector3(0, 7, 0);
            var floor = prefab.transform.Find("Floor").GetComponent<BoxCollider>();
            (floor.center, floor.size) = (new Vector3(0, -1.5f, 0), new Vector3(12, 1, 4));
            foreach (var x in new[] { -6.5f, 6.5f })
            {
                var wall = prefab.transform.Find(x < 0 ? "Left Wall" : "Right Wall").GetComponent<BoxCollider>();
                (wall.center, wall.size) = (new Vector3(x, 10, 0), new Vector3(1, 24, 4));
            }
            foreach (var finger in prefab.GetComponentsInChildren<Rigidbody>(true)) finger.useGravity = false;
            var detector = prefab.transform.Find("ROBOT/CollisionDetector").GetComponent<BoxCollider>();
            (detector.isTrigger, detector.enabled) = (true, false);
        }
        // The rings' zones: their places for the towers stand 4 ahead of the companion, 5 degrees apart from its left to its
        // right (positions the repository does not name), so that it aims at each as it sways.
        if (key == "challenges/mat_vis_1_rings/prefabs/enviroment.prefab")
            for (int place = 0; place < 9; place++)
                prefab.transform.Find($"Zones/Zone{place / 3}/Part{place % 3}").position = Quaternion.Euler(0, 5 * place - 20, 0) * new Vector3(0, 0, 4);
        // The boy's face parts apart on his face (each a 0.1 box, the hair 0.5 wide, LVFP_FacePart.cs:12-24), its middle 10.5 up
        // (places the repository does not name): the face parts challenge raises him to -2.1, scaled 0.2
        // (Challenge_LIN_VIS_Face_Parts_1.cs:215), so his face is at its camera's height.
        if (key == "objects/body_boy")
            foreach (var (part, x, y) in new[] { ("hair", 0f, 0.45f), ("forehead", 0f, 0.3f), ("eyebrow", -0.12f, 0.18f), ("eyelash", 0.12f, 0.18f), ("eye", -0.12f, 0.06f),
                ("ear", 0.3f, 0.06f), ("cheek", -0.18f, -0.06f), ("nose", 0f, -0.06f), ("mouth", 0f, -0.18f), ("chin", 0f, -0.3f) })
                prefab.transform.Find("face_parts/" + part).localPosition = new Vector3(x, 10.5f + y, 0);
        // The monster of letters' collider, which a dropped cookie's ray meets, is around its body over its feet (its pivot, which
        // the challenge puts below the screen, Challenge_LIN_VIS_1_Monster_Letters.cs:1693), below the cookies' space.
        if (key == "challenges/lin_vis_1_monster_letters/prefabs/phonetic_alphabet_monster_01.prefab" && prefab.GetComponent<BoxCollider2D>() is var body)
            (body.offset, body.size) = (new Vector2(0, 1.2f), Vector2.one * 1.2f);
        // A painting toolbar's tools in a row, 60 apart, each a 50 wide picture, a press on which the bar takes (it picks the tool
        // nearest to the pointer, ToolBar.cs:84-101); the stickers tool's button over it (shown in sticker mode, the code's own
        // listener on it, Challenge_VIS_NAT_Stickers_Histories_1.cs:364): places and sizes the repository does not name.
        if (key.EndsWith("/prefabs/toolbar.prefab"))
        {
            var tools = prefab.transform.Cast<Transform>().Where(t => t.name[0] != '_').ToArray();
            for (int i = 0; i < tools.Length; i++)
            {
                ((RectTransform)tools[i]).sizeDelta = Vector2.one * 50;
                tools[i].localPosition = new Vector3(60 * i - 30 * (tools.Length - 1), 0, 0);
                tools[i].gameObject.AddComponent<UnityEngine.UI.Image>();
            }
            if (prefab.transform.Find("stickers/button") is Transform alt) Stretched(alt);
        }
        // The notes runner's companion: its body's box on the road, as high as the notes it runs through and narrower than a lane
        // (a size the repository does not name).
        if (key == "challenges/mus_vis_1_notes_runner/prefabs/companion_runner.prefab")
        {
            var runner = prefab.AddComponent<BoxCollider>();
            (runner.size, runner.center) = (new Vector3(0.8f, 2, 0.8f), new Vector3(0, 1, 0));
        }
        // The room's objects are drawn models, each a unit box standing on its base (the room scales them and LIN_VIS_RoomObject
        // puts its touch box around the drawing); so are the island's residues (the challenge sizes them by their drawing).
        if (new[] { "airplane", "ball", "clock", "elephant", "unicorn", "lamp" }.Any(model => key == "objects/" + model) || key.StartsWith("challenges/nat_kin_1_recycle/prefabs/recycling_"))
        {
            prefab.AddComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { new Vector3(-0.5f, 0, -0.5f), new Vector3(0.5f, 1, 0.5f) } };
            prefab.AddComponent<MeshRenderer>();
        }
        // The island's sand, 30 across, its top at the ground's height, which the residues are dropped on; a container, a
        // little narrower than the row's step (sizes the repository does not name).
        if (key == "challenges/nat_kin_1_recycle/prefabs/beach_environment.prefab")
        {
            var sand = prefab.transform.Find("beach_sand").GetComponent<BoxCollider>();
            (sand.size, sand.center) = (new Vector3(30, 1, 30), new Vector3(0, -0.5f, 0));
        }
        if (key == "challenges/nat_kin_1_recycle/prefabs/container.prefab") prefab.GetComponent<BoxCollider>().size = new Vector3(0.08f, 0.12f, 0.08f);
        // A power plant's sound is its first clip (blank).
        if (key.StartsWith("objects/power_")) prefab.GetComponent<SoundsHandler>().sounds.Add(new AudioClip { name = prefab.name });
        // The ocean's waste is told of the basket by the challenge (a prefab holds no object of the scene); its box is the size
        // of a bottle's model (5 cm: a size the repository does not name; the waste grows with its distance from the basket).
        if (prefab.GetComponent<DragWasteObject>() is DragWasteObject waste)
        {
            prefab.GetComponent<BoxCollider>().size = Vector3.one * 0.05f;
            UnityEngine.Object.DestroyImmediate(waste.basket.gameObject);
            waste.basket = null;
        }
        // A capture challenge's word bubble is tinted through its own renderer.
        if (prefab.GetComponent<LIN_VIS_Capture_Final_Syllable_1.ObjectBubble>() is LIN_VIS_Capture_Final_Syllable_1.ObjectBubble bubble) bubble.render = prefab.GetComponent<Renderer>();
        // The alphabet spiral's road segment (its model, which the repository does not hold): its road runs 3 from the spiral's
        // axis, from where the rider starts (Scenes.play.cs) through the segment's turn (75.6 degrees, a drop of 1.085), in four
        // solid parts (1.2 wide, 1 long), each a quarter of the turn on and of the drop lower, on the layer the rider's ray down
        // meets; the box that lays the next segment is at its start, its letter over its third part, its obstacle (a 0.3 box
        // that ends the ride: the rider's trigger reads its tag) on its fourth.
        if (prefab.GetComponent<SPI_Chunk>() is SPI_Chunk chunk)
        {
            Vector3 Road(float part, float up) => Quaternion.Euler(0, 9.45f * part, 0) * new Vector3(-3, 0, 0) + Vector3.up * (up - 1.085f / 8 * part);
            var model = new Mesh { vertices = new[] { new Vector3(-0.6f, -0.1f, -0.25f), new Vector3(0.6f, 0, 0.25f) } };
            foreach (Transform part in chunk.segments)
            {
                (part.localPosition, part.localRotation) = (Road(part.GetSiblingIndex(), 0), Quaternion.Euler(0, 9.45f * part.GetSiblingIndex(), 0));
                part.GetComponent<MeshCollider>().sharedMesh = model;
                part.gameObject.layer = LayerMask.NameToLayer("Road");
            }
            var box = chunk.GetComponent<BoxCollider>();
            (box.isTrigger, box.center, box.size) = (true, Road(0, 0.5f), new Vector3(1.2f, 1, 0.2f));
            chunk.letterSpawn.localPosition = Road(4, 0.5f);
            (chunk.obstacle.localPosition, chunk.obstacle.localRotation) = (Road(6, 0.3f), Quaternion.Euler(0, 9.45f * 6, 0));
            chunk.obstacle.gameObject.AddComponent<BoxCollider>().size = new Vector3(0.2f, 0.6f, 0.2f);
            (chunk.obstacle.gameObject.tag, chunk.obstacle.gameObject.layer) = ("HIT", LayerMask.NameToLayer("Obstacle"));
        }
        // The rider on its board: its trigger (over the road it rides 0.35 above), and its rays' layers, the road's (down) and
        // the obstacles' (ahead).
        if (prefab.GetComponentInChildren<SPI_Companion>(true) is SPI_Companion rider)
        {
            var board = rider.GetComponent<BoxCollider>();
            (board.isTrigger, board.center, board.size) = (true, new Vector3(0, 0.35f, 0), new Vector3(0.3f, 0.8f, 0.3f));
            (rider.layermask, rider.layermaskObstacles) = (1 << LayerMask.NameToLayer("Road"), 1 << LayerMask.NameToLayer("Obstacle"));
        }
        // The pets' runner's coin, obstacles and power-ups, as the player's trigger tells them (KIN_VIS_Runner_Player.cs:260).
        if (key.StartsWith("challenges/kin_vis_runner_pets_1/prefabs/"))
        {
            prefab.tag = key.Contains("/obstacles/") ? "OBSTACLE" : key.Contains("/powerup_") ? Tags.DynamicObject.ToString() : "HIT";
            // Triggers, narrow enough that the pet's unit box in the next lane (0.8 on) misses them: a size the repository does not name.
            if (prefab.GetComponent<BoxCollider>() is BoxCollider box) (box.isTrigger, box.size) = (true, new Vector3(0.4f, 1, 0.4f));
        }
        // An emotion machine's toy is a dynamic object of the emotion its name ends with: happy ones positive, the others negative.
        if (prefab.GetComponent<EmotionShape3D>() is EmotionShape3D toy)
        {
            toy.gameObject.tag = Tags.DynamicObject.ToString();
            toy.expression = (FaceExpression)System.Enum.Parse(typeof(FaceExpression), prefab.name.Substring(prefab.name.LastIndexOf('_') + 1), true);
            toy.emotionType = toy.expression == FaceExpression.HAPPY ? EmotionType.POSITIVE : EmotionType.NEGATIVE;
            // Half a unit across (its model's size, which the repository does not name), before the code scales it to the screen.
            toy.GetComponent<BoxCollider>().size = Vector3.one * 0.5f;
        }
        // The pets' feeding's ball (named as Feed_Pet_Ball.cs:33 knows it) left of the pet and its bag right of it (out of the bowl's pouring place, Feed_Pet_Food.cs:43),
        // each the size of a food (Feed_Pet_Food_Option.cs:16): places the repository does not name.
        if (prefab.GetComponent<Feed_Pet_World>() is Feed_Pet_World feedWorld)
        {
            feedWorld.ball.name = "Ball";
            feedWorld.ball.transform.localPosition = new Vector3(-0.4f, 0.05f, 0);
            feedWorld.ball.GetComponent<SphereCollider>().radius = 0.05f;
            feedWorld.food.transform.localPosition = new Vector3(0.4f, 0.05f, 0);
            feedWorld.food.GetComponent<BoxCollider>().size = Vector3.one * 0.1f;
            // The floor they lie on (its top at the world's height, under which the ball may not go, Feed_Pet_Ball.cs:72).
            var floor = prefab.transform.Find("floor").GetComponent<BoxCollider>();
            (floor.center, floor.size) = (new Vector3(0, -0.5f, 0), new Vector3(10, 1, 10));
        }
        // The inclusion cloud lands on the planet's land, which the drop's raycast finds by its name.
        if (key == "challenges/inter_lin_1_inclusion_values/prefabs/cloudbutton.prefab") prefab.GetComponent<DragUI>().gameObjectName = "planetLand";
        // The r, syllable-count and gender words are dragged, their press and release heard by the word.
        if (prefab.GetComponent<SSR2_Word>() is SSR2_Word rWord) { Dragged(rWord); Filled(rWord); }
        if (prefab.GetComponent<LIN_KIN_Classify_Words_Syllables_Word>() is LIN_KIN_Classify_Words_Syllables_Word syllablesWord)
        {
            Dragged(syllablesWord);
            Filled(syllablesWord);
            // Its icon, which the code sizes and raises itself (LIN_KIN_Classify_Words_Syllables_Word.cs:58-59), hangs from the word's middle.
            if (syllablesWord.iconImg != null) syllablesWord.iconImg.rectTransform.anchorMin = syllablesWord.iconImg.rectTransform.anchorMax = new Vector2(0.5f, 0.5f);
        }
        // A syllable-count, r or gender bucket's number and words fill it.
        if (prefab.GetComponent<LIN_KIN_Classify_Words_Syllables_Bucket>() is LIN_KIN_Classify_Words_Syllables_Bucket countBucket) Filled(countBucket);
        if (prefab.GetComponent<SSR2_Bucket>() is SSR2_Bucket rBucket) Filled(rBucket);
        if (prefab.GetComponent<UGW_Bucket>() is UGW_Bucket genderBucket) Filled(genderBucket);
        // The consonantal sounds' number card's border is its size.
        if (prefab.GetComponent<Sound_Consonantal_Card_Number>() != null) Stretched((RectTransform)prefab.transform.Find("Borders"));
        // The vowels filling's letter is painted inside its circle: its mask and brush are its size.
        if (prefab.GetComponent<Medial_Final_Filling_Letter>() is Medial_Final_Filling_Letter vowelGap)
            foreach (var part in new[] { vowelGap.maskContainer, vowelGap.paintBrush }) Stretched((RectTransform)part);
        if (prefab.GetComponent<UGW_Word>() is UGW_Word genderWord) { Dragged(genderWord, nameof(Picked), nameof(Dropped)); Filled(genderWord); }
        // The syllabic integration's syllable text lies over the card it is put in, its size.
        if (prefab.GetComponent<Manipulation_Integration_Syllabic_SubText>() is Manipulation_Integration_Syllabic_SubText subText)
        {
            Stretched((RectTransform)prefab.transform);
            Filled(subText);
        }
        return prefab;
    }
}
