/*
 * Maps an id string to fixed placement values for one displayed item: a position offset, a
 * rotation and a scale as Vector3 values, an audio name, and an array of animation indices.
 * GetData starts every call from the same defaults: zero offset, zero rotation, uniform scale
 * 0.15, empty audio and animation indices {0}. At most one block of a large string switch then
 * overwrites some of those defaults. Afterwards the id itself becomes the audio name when no block
 * chose one. No state is kept between calls, so calls may come in any order, and each call builds
 * a new record and a new animation array.
 */
using UnityEngine;

/// <summary>
/// A plain class with one static method and no fields, so nothing here depends on construction or
/// on earlier calls. Supporting a new id means adding one case block to the switch in GetData.
/// </summary>
public class ExperienceData
{
    /// <summary>
    /// Finds the record for id by exact, case-sensitive matching, since C# compares switch strings
    /// ordinally: "Flower" or "flower " matches no label and gets the defaults. An id that matches
    /// no label, including null, still returns a full record with the default values. Each call
    /// allocates its own result, so a caller that edits one returned record does not change what
    /// later calls return.
    /// </summary>
    public static ExperienceDataObj GetData(string id)
    {
        // The three Vector3 locals get their defaults on the lines just below, before the switch.
        // That gives every path, including ids that match no case, a definite value when the
        // return statement reads them, and C# requires this before a local can be read.
        Vector3 adjust, adjustRotation, adjustScale;
        // An empty audio value marks that no case chose a sound. After the switch, a call still
        // holding "" takes the id as its audio name, so the only cases that set audio are the ones
        // that need a name different from their id.
        string audio = "";
        // The default animation list is a one-element array holding 0, because new int[1] fills
        // with zeros. Cases that want other indices replace the whole array instead of writing
        // into this one. Since the array is created on every call, no two results share an array.
        int[] animationId = new int[1];
        // A zero offset leaves the item exactly where the caller places it. Most cases that
        // override this change only y, for example "lemon", which ends at (0, -0.16, 0).
        adjust = Vector3.zero;
        // Cases that set no rotation keep (0, 0, 0). Examples are "lemon", "candle", "money" and
        // "bottle", whose records differ from an unknown id only in offset and scale.
        adjustRotation = Vector3.zero;
        // Vector3.one * 0.15f is (0.15, 0.15, 0.15). Cases that never assign a scale keep this
        // value. Examples are "brush", "garlic", "cradle", "thread", "footprints" and the power_
        // ids.
        adjustScale = Vector3.one * 0.15f;
        // Each id reaches at most one block, because C# rejects duplicate case labels. Stacked
        // labels such as "camel" and "dromedary" share one block. Every block ends in break, so
        // there is no fall-through, and there is no default branch, so an unmatched id leaves all
        // five locals at their defaults.
        switch (id)
        {
            // Two labels share this block. Result for "sunflower": position (0, -0.15, 0),
            // rotation (0, 180, 0), scale (0.05, 0.05, 0.05), audio "Flower_Sneeze" and
            // animationId {0}.
            case "flower":
            case "sunflower":
                // Setting audio here means the fallback after the switch does not apply. Both
                // "flower" and "sunflower" therefore return this name instead of their own id.
                audio = "Flower_Sneeze";
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 180f, 0f);
                // Scale 0.05 is one third of the 0.15 default on each axis (0.05 / 0.15 ≈ 0.333).
                adjustScale = Vector3.one * 0.05f;
                break;
            // Sets rotation and scale but no offset, so position stays (0, 0, 0), and audio falls
            // back to "ball" itself.
            case "ball":
                adjustRotation = new Vector3(0f, 45f, 0f);
                adjustScale = Vector3.one * 0.12f;
                break;
            // A separate id from "ball" with the same rotation, but with scale 0.5 instead of
            // 0.12. Its record is therefore about 4.17 times larger on each axis (0.5 / 0.12).
            case "ball_pelota":
                adjustRotation = new Vector3(0f, 45f, 0f);
                adjustScale = Vector3.one * 0.5f;
                break;
            case "clock":
                adjustRotation = new Vector3(0f, 150f, 0f);
                adjustScale = Vector3.one * 0.5f;
                break;
            case "trumpet":
                // The integer 35 converts to float in the constructor, so this equals (0, 35, 0).
                // Only y is turned; x and z stay 0.
                adjustRotation = new Vector3(0f, 35, 0f);
                adjustScale = Vector3.one * 0.07f;
                break;
            // Scale 1.3 on every axis is one of the few values above 1 here and is more than eight
            // times the 0.15 default (1.3 / 0.15 ≈ 8.67). The rotation uses all three axes, and
            // audio is "Dolphin_Idle_4" rather than the id.
            case "dolphin":
                audio = "Dolphin_Idle_4";
                adjustRotation = new Vector3(67f, 25f, -112f);
                adjustScale = Vector3.one * 1.3f;
                break;
            // Turns on all three axes and sets no offset, so position stays (0, 0, 0) while
            // rotation is (-15, 60, -43).
            case "chocolate":
                adjustRotation = new Vector3(-15f, 60f, -43f);
                adjustScale = Vector3.one * 0.1f;
                break;
            // The scale line repeats the default 0.15, so only the offset (0, -0.06, 0), the
            // rotation and the audio name "Island_Seagull_Coconut" make this record differ from an
            // unmatched id's.
            case "island":
                audio = "Island_Seagull_Coconut";
                adjust = new Vector3(0f, -0.06f, 0f);
                adjustRotation = new Vector3(0f, 140f, 0f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "rocket":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 180, 0f);
                adjustScale = Vector3.one * 0.1f;
                break;
            // Audio "Volcano_Lava" replaces the id. The y offset of +0.02 raises the item, while
            // most cases here lower theirs with a negative y.
            case "volcano":
                audio = "Volcano_Lava";
                adjust = new Vector3(0f, 0.02f, 0f);
                adjustRotation = new Vector3(0f, 180f, 0f);
                adjustScale = Vector3.one * 0.08f;
                break;
            // Replaces the default {0} with a one-element array holding 3. Audio is never set in
            // this block, so it falls back to "nest".
            case "nest":
                animationId = new int[]{3};
                adjustRotation = new Vector3(22f, 180f, 0f);
                adjustScale = Vector3.one * 0.1f;
                break;
            // Two labels share this block. The offset moves on two axes, x -0.042 and y -0.14, and
            // both ids return audio "camel_walk_effect" instead of their own names.
            case "camel":
            case "dromedary":
                audio = "camel_walk_effect";
                adjust = new Vector3(-0.042f, -0.14f, 0f);
                adjustRotation = new Vector3(0f, 133f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "dinosaur":
                // A negative x offset of -0.03 sits alongside the y drop of -0.12. The rotation
                // (10, 138, -7) tilts slightly on x and z around a main turn on y.
                adjust = new Vector3(-0.03f, -0.12f, 0f);
                adjustRotation = new Vector3(10f, 138f, -7f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "bear":
                // A positive x of 0.05 shifts this item the opposite way from the -0.03 x used by
                // "dinosaur".
                adjust = new Vector3(0.05f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 134f, 0f);
                adjustScale = Vector3.one * 0.35f;
                break;
            case "planet":
                adjustRotation = new Vector3(-14f, 32f, 0f);
                adjustScale = Vector3.one * 0.4f;
                break;
            case "calculator":
                adjustRotation = new Vector3(0f, -120f, 60f);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "microphone":
                // A positive y offset of 0.07 lifts this item instead of lowering it.
                adjust = new Vector3(0f, 0.07f, 0f);
                adjustRotation = new Vector3(10f, 45f, 0f);
                adjustScale = Vector3.one * 0.08f;
                break;
            // Two labels share this block. The array {0, 1} keeps the order written, so
            // animationId[0] is 0 and animationId[1] is 1. The y offset of +0.1 is one of the
            // larger upward shifts.
            case "hippopotamus":
            case "hippo":
                animationId = new int[] {0, 1};
                adjust = new Vector3(0.06f, 0.1f, 0f);
                adjustRotation = new Vector3(0f, 101f, 0f);
                adjustScale = Vector3.one * 0.1f;
                break;
            // Both labels get animation {1}. The rotation turns -80 on x with y left at 0, unlike
            // most cases, which turn mainly on y.
            case "xylophone":
            case "xylophone_cl":
                animationId = new int[]{1};
                adjust = new Vector3(-0.04f, 0f, 0f);
                adjustRotation = new Vector3(-80f, 0f, 0f);
                adjustScale = Vector3.one * 0.1f;
                break;           
            case "penguin":
                adjust = new Vector3(0f, -0.18f, 0f);
                adjustRotation = new Vector3(0f, 210f, 0f);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "monkey":
            case "primate":
                adjust = new Vector3(0f, -0.13f, 0f);
                adjustRotation = new Vector3(0f, 150f, 0f);
                adjustScale = Vector3.one * 0.4f;
                break;
            case "horse":
                adjust = new Vector3(0f, -0.17f, 0f);
                adjustRotation = new Vector3(0f, 230f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "rabbit":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 168f, 0f);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "elephant":
                // Audio "Elephant_Trumpet_1" replaces the id. Scale 1.1 gives (1.1, 1.1, 1.1),
                // above the identity scale of 1.
                audio = "Elephant_Trumpet_1";
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 168f, 0f);
                adjustScale = Vector3.one * 1.1f;
                break;
            case "bat":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(0f, 168f, 0f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "butterfly":
                adjust = new Vector3(0f, -0.18f, 0f);
                adjustRotation = new Vector3(0f, 130f, 0f);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "pig":
            case "pig_cl":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(0f, 160f, 0f);
                adjustScale = Vector3.one * 0.22f;
                break;
            case "unicorn":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 150f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "spider":
                // Three animation indices, {0, 1, 2}, make the longest animation list in this
                // table. Audio is never set here, so it falls back to "spider".
                animationId = new int[] {0, 1, 2};
                adjust = new Vector3(0f, -0.05f, 0f);
                adjustRotation = new Vector3(0f, 140f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "iguana":
                adjust = new Vector3(0f, -0.08f, 0f);
                adjustRotation = new Vector3(0f, 140f, 0f);
                adjustScale = Vector3.one * 0.1f;
                break;
            // Four labels share one block, so "shoe", "shoes", "sneaker" and "sneakers" return
            // identical records except for audio, which falls back to each id's own text.
            case "shoe":
            case "shoes":
            case "sneaker":
            case "sneakers":
                adjust = new Vector3(0f, -0.02f, 0f);
                adjustRotation = new Vector3(21f, 132f, -9f);
                adjustScale = Vector3.one * 0.7f;
                break;
            case "padlock":
                adjust = new Vector3(0f, -0.05f, 0f);
                adjustRotation = new Vector3(0f, 35f, 0f);
                adjustScale = Vector3.one * 0.8f;
                break;
            // Assigns new int[1], which holds {0}, the same content as the default. The animation
            // indices therefore match an unmatched id's, while audio becomes "drum_play_1".
            case "drum":
                animationId = new int[1];
                audio = "drum_play_1";
                adjust = new Vector3(0.03f, -0.1f, 0f);
                adjustRotation = new Vector3(41f, 194f, 0f);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "fiddle":
                adjust = new Vector3(0f, 0.05f, 0f);
                // All three rotation axes are set, with z at 180. The upward y offset of 0.05
                // lifts the item rather than lowering it.
                adjustRotation = new Vector3(-140f, 20f, 180f);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "piano":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(10f, 180f, 0f);
                adjustScale = Vector3.one * 0.06f;
                break;
            case "harp":
                adjust = new Vector3(-0.05f, -0.18f, 0f);
                adjustRotation = new Vector3(0f, 160f, 0f);
                adjustScale = Vector3.one * 0.13f;
                break;
            // Two labels share a block with no offset, so position stays (0, 0, 0). Scale 0.08 is
            // about 0.53 of the default (0.08 / 0.15).
            case "guitar":
            case "guitar_electric":
                adjustRotation = new Vector3(-34f, 198f, 50f);
                adjustScale = Vector3.one * 0.08f;
                break;
            case "tambourine":
            case "tambourine_cl":
                adjustRotation = new Vector3(20f, 90f, -30f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "triangle":
                adjustRotation = new Vector3(0f, 210f, 0f);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "maracas":
            case "maracas_cl":
                adjustRotation = new Vector3(0f, 21f, 0f);
                adjustScale = Vector3.one * 0.1f;
                break;
            // Sets offset and scale but no rotation, so rotation stays (0, 0, 0).
            case "bottle":
                adjust = new Vector3(0f, -0.12f, 0f);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "raccoon":
                // The animation array {0, 2} skips index 1, so a caller iterating it sees 0 and
                // then 2.
                animationId = new int[]{0, 2};
                adjust = new Vector3(0f, -0.12f, 0f);
                adjustRotation = new Vector3(0f, 165f, 0f);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "worm":
                animationId = new int[]{1};
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(0f, 144f, 0f);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "zebra":
                // Like "worm", this block uses animation {1}, but with its own offset, rotation
                // and scale.
                animationId = new int[]{1};
                adjust = new Vector3(0f, -0.12f, 0f);
                adjustRotation = new Vector3(0f, 225f, 0f);
                adjustScale = Vector3.one * 0.16f;
                break;
            // Order inside a block does not matter, because each line writes a different local.
            // This block sets scale before rotation and gives the same record either way.
            case "bathroom":
                adjust = new Vector3(0f, -0.08f, 0f);
                adjustScale = Vector3.one * 0.15f;
                adjustRotation = new Vector3(0f, -170f, 0f);
                break;
            case "tub":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustScale = Vector3.one * 0.24f;
                adjustRotation = new Vector3(0f, -60f, 0f);
                break;
            // Animation {0, 1}, the same indices as the "hippo" block, with scale set before
            // rotation.
            case "crab":
                animationId = new int[]{0, 1};
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustScale = Vector3.one * 0.2f;
                adjustRotation = new Vector3(0f, 208f, 0f);
                break;
            case "dove":
            case "dove_white":
                adjust = new Vector3(0f, -0.11f, 0f);
                adjustScale = Vector3.one * 0.15f;
                adjustRotation = new Vector3(0f, 161f, 0f);
                break;
            case "bird":
                adjustScale = Vector3.one * 0.15f;
                adjustRotation = new Vector3(0f, 161f, 0f);
                break;
            case "camera":          
                adjustScale = Vector3.one * 0.1f;
                adjustRotation = new Vector3(0f, 165f, 0f);
                break;
            // No rotation is set, so the record is position (0, -0.08, 0), rotation (0, 0, 0) and
            // scale (0.2, 0.2, 0.2).
            case "rainbow":   
                adjust = new Vector3(0f, -0.08f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "sheep":
                adjust = new Vector3(0f, -0.17f, 0f);
                adjustScale = Vector3.one * 0.2f;
                adjustRotation = new Vector3(0f, 220f, 0f);
                break;
            case "bed":
                adjust = new Vector3(0f, -0.08f, 0f);
                adjustScale = Vector3.one * 0.12f;
                adjustRotation = new Vector3(0f, 34f, 0f);
                break;
            case "bedside_table":
                adjust = new Vector3(0f, -0.12f, 0f);
                adjustScale = Vector3.one * 0.25f;
                adjustRotation = new Vector3(0f, 150f, 0f);
                break;
            case "boat":
                adjust = new Vector3(0f, -0.08f, 0f);
                adjustScale = Vector3.one * 0.18f;
                // Mixes float and integer literals in one constructor. The int 0 converts
                // implicitly to float, so (0f, -160f, 0) equals (0, -160, 0).
                adjustRotation = new Vector3(0f, -160f, 0);
                break;
            case "sailboat":
                adjust = new Vector3(0f, -0.18f, 0f);
                adjustScale = Vector3.one * 0.18f;
                adjustRotation = new Vector3(0f, -160f, 0);
                break;
            case "star":
                adjustScale = Vector3.one * 0.1f;
                adjustRotation = new Vector3(0f, 170f, 0);
                break;
            case "grape" :
                adjustScale = Vector3.one * 0.35f;
                adjustRotation = new Vector3(45f, 0f, 45f);
                break;    
            // Scale 0.006 is the second smallest in the table: 0.006 / 0.15 = 0.04 of the default
            // size on each axis.
            case "peanut":
                adjust = new Vector3(0f, -0.09f, 0f);
                adjustScale = Vector3.one * 0.006f;
                adjustRotation = new Vector3(0f, -75f, 0);
                break;
            case "map":
                adjustScale = Vector3.one * 0.5f;
                adjustRotation = new Vector3(54f, -32f, 0);
                break;
            case "cat":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustScale = Vector3.one * 0.15f;
                adjustRotation = new Vector3(0f, 205f, 0f);
                break;
            case "duck":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustScale = Vector3.one * 0.15f;
                adjustRotation = new Vector3(0f, 163f, 0);
                break;
            case "ant":
                adjust = new Vector3(0f, -0.08f, 0f);
                adjustScale = Vector3.one * 0.22f;
                adjustRotation = new Vector3(0f, 140f, 0);
                break;
            case "piranha":
                adjust = new Vector3(0f, -0.09f, 0f);
                adjustScale = Vector3.one * 0.4f;
                adjustRotation = new Vector3(0f, 93f, 0);
                break;
            case "toucan":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustScale = Vector3.one * 0.1f;
                adjustRotation = new Vector3(0f, 180f, 0);
                break;
            case "puppet":
                adjust = new Vector3(0f, -0.13f, 0f);
                adjustScale = Vector3.one * 0.15f;
                adjustRotation = new Vector3(0f, 180f, 0);
                break;
            case "rose":
                adjust = new Vector3(0f, -0.05f, 0f);
                adjustScale = Vector3.one * 0.4f;
                adjustRotation = new Vector3(35f, 161f, 0);
                break;
            case "cookie":
                adjust = new Vector3(0f, 0.02f, 0f);
                adjustScale = Vector3.one * 0.13f;
                // Turns only on x, by 60, and raises the item by 0.02 on y.
                adjustRotation = new Vector3(60f, 0f, 0);
                break;
            case "bee":
                adjust = new Vector3(0f, -0.23f, 0f);
                adjustScale = Vector3.one * 0.3f;
                adjustRotation = new Vector3(0f, 154f, 0);
                break;
            case "lemon":
                adjust = new Vector3(0f, -0.16f, 0f);
                adjustScale = Vector3.one * 0.18f;
                break;
            case "pineapple":
                adjust = new Vector3(0.01f, -0.14f, 0f);
                // Turns only around z, by 10, and shifts x by 0.01 in addition to the y drop of
                // -0.14.
                adjustRotation = new Vector3(0f, 0f, 10f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "wolf":
                adjust = new Vector3(0f, -0.095f, 0f);
                adjustScale  = Vector3.one * 0.15f;
                adjustRotation = new Vector3(0f, 147f, 0);
                break;
            case "banana":
                // Scale 1.5 is the largest uniform scale in this table, ten times the 0.15
                // default.
                adjust = new Vector3(0f, -0.2f, 0f);
                adjustRotation = new Vector3(0f, 124f, 0);
                adjustScale = Vector3.one * 1.5f;
                break;
            // Sets only the scale, so position and rotation stay zero and audio falls back to
            // "magnet".
            case "magnet":
                adjustScale = Vector3.one * 0.5f;
                break;
            case "frog":
            case "frog_cl":
                adjust = new Vector3(0f, -0.075f, 0f);
                adjustRotation = new Vector3(0f, 180f, 0);
                adjustScale = Vector3.one * 0.5f;
                break;
            case "candle":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "door_knob":
                adjustRotation = new Vector3(0f, 40f, 0);
                // Vector3.one * 1f is (1, 1, 1), so this item keeps unit scale instead of the 0.15
                // default.
                adjustScale = Vector3.one * 1f;
                break;
            case "mate_herb":
                adjust = new Vector3(0f, -0.155f, 0f);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "salt":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "dice":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(20f, 0, 0);
                adjustScale = Vector3.one * 0.8f;
                break;
            case "wing":
                adjustScale = Vector3.one * 0.4f;
                adjust = new Vector3(0f, -0.02f, 0f);
                break;
            case "coat":
                adjustScale = Vector3.one * 0.12f;
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 197f, 0);
                break;
            case "ludo":
                adjustScale = Vector3.one * 0.35f;
                adjust = new Vector3(0f, 0.02f, 0f);
                // Turns -47 on x and 15 on y, and lifts the item by 0.02 on y.
                adjustRotation = new Vector3(-47f, 15f, 0f);
                break;
            case "money":
                adjustScale = Vector3.one * 0.2f;
                adjust = new Vector3(0f, -0.15f, 0f);
                break;
            case "medal":
            case "silver":
                adjustScale = Vector3.one * 0.3f;
                adjustRotation = new Vector3(0f, -22f, 0);
                break;
            case "straw":
                adjustScale = Vector3.one * 0.15f;
                adjust = new Vector3(0f, -0.07f, 0f);
                adjustRotation = new Vector3(0f, 20f, 10f);
                break;
            case "key":
                adjustScale = Vector3.one * 0.5f;
                adjustRotation = new Vector3(0f, 25f, 10f);
                break;              
            // Every axis uses values with three decimals. The y offset of -1.337 has the largest
            // magnitude of any offset in the table; most others stay within a few tenths.
            case "face_skin":
                adjustScale = Vector3.one * 0.62f;
                adjust = new Vector3(0.066f, -1.337f, 0.118f);
                adjustRotation = new Vector3(-2.767f, 122.386f, -15.584f);
                break;
            case "shovel":
                adjust = new Vector3(0f, 0.02f, 0f);
                adjustScale = Vector3.one * 0.3f;
                adjustRotation = new Vector3(-45f, 207f, 0);
                break; 
            case "house":
                adjustScale = Vector3.one * 0.15f;
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(0f, 45f, 0);
                break;
            case "cow":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustScale = Vector3.one * 0.18f;
                adjustRotation = new Vector3(0f, 160f, 0);
                break;
            case "wood_stick":
            case "thorn":
                adjustScale = Vector3.one * 0.1f;
                adjustRotation = new Vector3(0f, 0f, 90f);
                break;
            // Two labels share one block, so either spelling returns rotation (0, 180, 0) and
            // scale 0.25, with audio taken from whichever id was passed.
            case "octopus":
            case "octupus":
                adjustScale = Vector3.one * 0.25f;
                adjustRotation = new Vector3(0f, 180f, 0);
                break;
            case "pear":
                adjustScale = Vector3.one * 0.25f;
                adjust = new Vector3(0f, -0.15f, 0f);
                break;
            case "school":
                // Scale 0.03 is one fifth of the default (0.03 / 0.15 = 0.2).
                adjustScale = Vector3.one * 0.03f;
                adjustRotation = new Vector3(0f, 180f, 0f);
                break;
            case "telescope":
                // Scale 0.025 is one sixth of the default (0.025 / 0.15 ≈ 0.167).
                adjustScale = Vector3.one * 0.025f;
                adjustRotation = new Vector3(0f, 45f, 0);
                adjust = new Vector3(0f, -0.12f, 0f);
                break;
            case "ghost":
                animationId = new int[]{2};
                adjustScale = Vector3.one * 0.18f;
                adjustRotation = new Vector3(0f, 180f, 0);
                adjust = new Vector3(0f, -0.12f, 0f);
                break;
            case "crocodile":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(0f, 150f, 0);
                adjustScale = Vector3.one * 0.145f;
                break;
            case "gramophone":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, -230f, 0f);
                adjustScale = Vector3.one * 0.18f;
                break;
            case "train":
                adjust = new Vector3(0f, -0.07f, 0f);
                adjustRotation = new Vector3(0f, 115.4f, 0f);
                adjustScale = Vector3.one * 0.07f;
                break;
            // Two labels share this block. Scale 0.04 is about 0.27 of the default.
            case "pinata":
            case "pinnata":
                adjust = new Vector3(0f, -0.02f, 0f);
                adjustRotation = new Vector3(0f, 230f, 0f);
                adjustScale = Vector3.one * 0.04f;
                break;
            case "battery":
                // The integer literals -45 and 45 become floats in the constructor, so rotation is
                // (-45, 45, 0), with no offset and scale 0.2.
                adjustRotation = new Vector3(-45, 45, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            // Sets only scale, 0.65. Position and rotation stay zero.
            case "tomato":
                adjustScale = Vector3.one * 0.65f;
                break;
            case "balloon":
                adjustScale = Vector3.one * 0.08f;
                break;
            case "avocado":
                adjustRotation = new Vector3(0f, 140, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "bamboo":
                adjust = new Vector3(0, -0.13f, 0);
                adjustRotation = new Vector3(0, 172f, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "basket":
                adjust = new Vector3(0f, 0.12f, 0f);
                adjustRotation = new Vector3(0f, 45f, 0f);
                adjustScale = Vector3.one * 0.08f;
                break;
            case "bill":
                adjustScale = Vector3.one * 0.25f;
                break;
            case "book":
            case "bible":
                adjustRotation = new Vector3(0, -132f, 0);
                adjustScale = Vector3.one * 0.35f;
                break;
            case "bread":
                adjustRotation = new Vector3(0, -160f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "broccoli":
                adjust = new Vector3(0, -0.13f, 0);
                adjustRotation = new Vector3(0f, 45f, 0f);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "bull":
                adjust = new Vector3(0, -0.15f, 0);
                adjustRotation = new Vector3(0f, 215, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "bus":
            case "bus_cl":
                adjust = new Vector3(0, -0.07f, 0);
                adjustRotation = new Vector3(0, 48f, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "can":
                adjustRotation = new Vector3(-45, 20, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "candy":
                adjustRotation = new Vector3(0, 10, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "car":
            case "taxi":
                adjust = new Vector3(0, -0.08f, 0);
                adjustRotation = new Vector3(0, 117, 0);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "caramel_cookie":
                adjust = new Vector3(0, -0.05f, 0);
                adjustRotation = new Vector3(0, 45f, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "carrot":
                // An offset of (0, 0f, 0) equals the zero default, so only the z rotation of 45
                // and the scale of 0.2 change this record.
                adjust = new Vector3(0, 0f, 0);
                adjustRotation = new Vector3(0f, 0f, 45f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "cassata":
                adjustRotation = new Vector3(0, 108f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            // Two labels share this block. The offset moves on x by 0.02 as well as on y, and the
            // rotation turns -143 on y.
            case "caterpillar":
            case "caterpillar_cl":
                adjust = new Vector3(0.02f, -0.04f, 0);
                adjustRotation = new Vector3(0, -143, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "chain":
                adjust = new Vector3(0, -0.17f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "chair":
                // The x offset of -0.021 and y offset of -0.109 carry three decimals, finer than
                // the two-decimal offsets around them.
                adjust = new Vector3(-0.021f, -0.109f, 0f);
                adjustRotation = new Vector3(0f, 145f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "chicken":
            case "chicken_cl":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 138f, 0f);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "cloth":
                adjust = new Vector3(0, -0.05f, 0);
                adjustRotation = new Vector3(0, 45f, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "coconut":
                adjust = new Vector3(0, -0.12f, 0);
                adjustRotation = new Vector3(0, 45f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "coin":
                adjust = new Vector3(0, -0.16f, 0);
                adjustRotation = new Vector3(0, 35f, 0);
                adjustScale = Vector3.one * 0.22f;
                break;
            case "curtain":
                adjust = new Vector3(0, -0.15f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "detective":
                adjust = new Vector3(0f, -0.17f, 0f);
                adjustRotation = new Vector3(0f, 170f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "dices":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustScale = Vector3.one * 0.4f;
                break;
            // Two labels share this block, so both spellings return the same placement values but
            // different audio names, each the id itself.
            case "dining_room":
            case "dinning_room":
                adjust = new Vector3(0, -0.08f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.16f;
                break;
            case "dog":
                adjust = new Vector3(0f, -0.13f, 0f);
                adjustRotation = new Vector3(0f, 143f, 0f);
                adjustScale = Vector3.one * 0.18f;
                break;
            case "dragonfly":
                adjust = new Vector3(0, -0.06f, 0);
                // The rotation mixes a fractional x of 27.5 with an integer y of 159, which
                // converts to 159f.
                adjustRotation = new Vector3(27.5f, 159, 0);
                adjustScale = Vector3.one * 0.08f;
                break;
            case "ear":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "fish":
                adjustRotation = new Vector3(0, -117, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "flock":
                adjustRotation = new Vector3(0, 160f, 0);
                adjustScale = Vector3.one * 0.14f;
                break;
            case "fork":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0, 20f, 10f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "gardener":
                adjust = new Vector3(0f, -0.17f, 0f);
                adjustRotation = new Vector3(0f, 170f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "gazelle":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 140f, 0f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "giraffe":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 202f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "gorilla":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0f, 190f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "grater":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0, 45, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "grate":
            case "grates":
                adjust = new Vector3(0f, -0.14f, 0f);
                adjustRotation = new Vector3(0, -20, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            // Two labels share this block. No rotation is set, so it stays (0, 0, 0).
            case "hammock":
            case "hammok":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "hand":
                adjust = new Vector3(0f, -0.12f, 0f);
                adjustRotation = new Vector3(0f, 168f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "hat":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(0f, 45f, 0f);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "heavy":
                adjust = new Vector3(0f, -0.12f, 0f);
                adjustRotation = new Vector3(0, 45, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "honey":
                adjust = new Vector3(0f, -0.14f, 0f);
                adjustRotation = new Vector3(0, 45, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "igloo":
                adjust = new Vector3(0f, -0.08f, 0f);
                adjustRotation = new Vector3(0, 214, 0);
                // Scale 0.0015 is the smallest in the table and one hundredth of the 0.15 default
                // on each axis (0.0015 / 0.15 = 0.01).
                adjustScale = Vector3.one * 0.0015f;
                break;
            // Two labels share this block, and its values match the "karate"/"boxer" block, so all
            // four ids place identically.
            case "indian":
            case "runner":
                adjust = new Vector3(0f, -0.17f, 0f);
                adjustRotation = new Vector3(0f, 170f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "actor":
                adjust = new Vector3(0f, -0.17f, 0f);
                adjustRotation = new Vector3(0f, 170f, 0f);
                adjustScale = Vector3.one * 0.18f;
                break;
            case "jellyfish":
                adjustRotation = new Vector3(0, 197f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            // Three labels share a block that sets only scale 0.3. Position and rotation stay
            // zero.
            case "jupiter":
            case "sun":
            case "moon":
                adjustScale = Vector3.one * 0.3f;
                break;
            // Two labels share scale 0.18 with no offset or rotation.
            case "saturn":
            case "uranus":
                adjustScale = Vector3.one * 0.18f;
                break;
            case "venus":
                adjust = new Vector3(0, -0.13f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "karate":
            case "boxer":
                adjust = new Vector3(0f, -0.17f, 0f);
                adjustRotation = new Vector3(0f, 170f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "keychain":
                adjust = new Vector3(0, 0.02f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "kite":
                // A y offset of -0.3 is one of the largest downward shifts among these cases.
                adjust = new Vector3(0f, -0.3f, 0f);
                adjustRotation = new Vector3(0f, 147f, 0f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "koala":
                adjust = new Vector3(0f, -0.25f, 0f);
                adjustRotation = new Vector3(0f, 167f, 0f);
                adjustScale = Vector3.one * 0.1f;
                break;
            // Three labels share this block, which sets only scale 0.4. Each id returns itself as
            // audio.
            case "letcu":
            case "lectu":
            case "lettuce":
                adjustScale = Vector3.one * 0.4f;
                break;
            case "magnifier":
                adjust = new Vector3(0f, -0.15f, 0f);
                adjustRotation = new Vector3(0, 45f, 0f);
                adjustScale = Vector3.one * 0.32f;
                break;
            case "microscope":
                adjust = new Vector3(0f, -0.16f, 0f);
                adjustRotation = new Vector3(0f, 90f, 0f);
                adjustScale = Vector3.one * 0.7f;
                break;
            case "mime":
                adjust = new Vector3(0f, -0.17f, 0f);
                adjustRotation = new Vector3(0f, 180f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "melon":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(20f, 180f, 0f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "needle":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(5f, 0f, 5f);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "olive":
                adjustRotation = new Vector3(20f, 160f, 0f);
                adjustScale = Vector3.one * 0.7f;
                break;
            case "orange":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(-40f, 0f, 0f);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "palace":
                adjust = new Vector3(0f, -0.15f, 0f);
                // A y rotation of 163.7 is repeated in several later blocks, such as "rhino",
                // "seal", "snail" and "submarine".
                adjustRotation = new Vector3(0, 163.7f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "palm":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(0f, 45f, 0f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "panda":
                adjust = new Vector3(0f, -0.12f, 0f);
                adjustRotation = new Vector3(0f, 163f, 0f);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "pin":
                adjust = new Vector3(0f, -0.17f, 0f);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "pepper":
                adjust = new Vector3(0f, -0.12f, 0f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "quixote":
                adjust = new Vector3(0f, -0.13f, 0f);
                adjustRotation = new Vector3(0f, 130f, 0f);
                adjustScale = Vector3.one * 0.025f;
                break;
            case "racquet":
            case "raquet":
                adjust = new Vector3(0f, -0.19f, 0f);
                adjustRotation = new Vector3(10f, 43f, 0f);
                adjustScale = Vector3.one * 0.07f;
                break;
            case "radio":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(0f, 200, 0f);
                adjustScale = Vector3.one * 0.05f;
                break;
            case "rhino":
                adjust = new Vector3(0f, -0.12f, 0f);
                adjustRotation = new Vector3(0, 163.7f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "ring":
                adjust = new Vector3(0f, -0.2f, 0f);
                adjustRotation = new Vector3(0, 10f, 0);
                adjustScale = Vector3.one * 0.35f;
                break;
            case "rosary":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(0, 160f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "screwdriver":
                adjust = new Vector3(0, -0.15f, 0);
                adjustRotation = new Vector3(0, 163, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "sea":
                adjust = new Vector3(0, -0.08f, 0);
                // Tilts 30 on x and -10 on z around a y turn of 160.
                adjustRotation = new Vector3(30f, 160, -10f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "seal":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(0, 163.7f, 0);
                adjustScale = Vector3.one * 0.26f;
                break;
            case "shark":
                adjustRotation = new Vector3(0, 163.7f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            // Sets only scale 0.1, leaving position and rotation at zero.
            case "ship_nave":
                adjustScale = Vector3.one * 0.1f;
                break;
            case "shrimp":
                adjust = new Vector3(0, -0.08f, 0);
                adjustRotation = new Vector3(0, 140, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "snail":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(0, 163.7f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "snake":
                adjust = new Vector3(0, -0.05f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "soldier":
                adjust = new Vector3(0f, -0.19f, 0f);
                adjustRotation = new Vector3(0f, 180f, 0f);
                adjustScale = Vector3.one * 0.16f;
                break;
            case "soup":
                adjust = new Vector3(0f, -0.1f, 0f);
                adjustRotation = new Vector3(10, 163.7f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "square":
                adjustRotation = new Vector3(0, 40f, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "submarine":
                adjust = new Vector3(0, -0.12f, 0);
                adjustRotation = new Vector3(0, 163.7f, 0);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "table":
                adjust = new Vector3(0, -0.1f, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "tail":
                adjust = new Vector3(0, -0.14f, 0);
                adjustRotation = new Vector3(0, 45, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "tie":
                adjustRotation = new Vector3(0, 140, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "triangle_shape":
                adjustRotation = new Vector3(0, 40, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "umbrella":
                adjust = new Vector3(0, -0.15f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "wave":
                adjustScale = Vector3.one * 0.1f;
                adjustRotation = new Vector3(0, 180, 0);
                break;
            case "weight":
                adjust = new Vector3(0, -0.08f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "whale":
            // Two labels share this block. Rotation (-21, 218, 0) comes from integer literals
            // converted to floats.
            case "killer_whale":
                adjustRotation = new Vector3(-21, 218, 0);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "whistle":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(0, 62, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "windsurf":
                adjust = new Vector3(0f, -0.08f, 0f);
                adjustRotation = new Vector3(0, 215f, 0);
                adjustScale = Vector3.one * 0.07f;
                break;
            case "witch":
                adjust = new Vector3(0f, -0.18f, 0f);
                adjustRotation = new Vector3(0f, 230f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "apple":
                adjust = new Vector3(0,-0.11f, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "eat":
                adjust = new Vector3(0,-0.17f, 0);
                adjustRotation = new Vector3(0, 170f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "cougar":
            case "panther":
                // Two labels share this block. The y offset of +0.12 lifts these items, unlike
                // most animal cases, which use a negative y.
                adjust = new Vector3(0,0.12f, 0);
                adjustRotation = new Vector3(0, 195f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "lizard":
            case "chameleon":
                adjust = new Vector3(0, -0.08f, 0);
                // A y rotation of 300 is the largest positive angle in the table. It is returned
                // as given, with no wrapping into a smaller range.
                adjustRotation = new Vector3(0, 300f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "hair":
                adjust = new Vector3(0,-0.15f, 0);
                adjustRotation = new Vector3(0, 170f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "burning_pain":
                adjust = new Vector3(0,-0.19f, 0);
                adjustRotation = new Vector3(0, 190f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "eagle":
                adjust = new Vector3(0, -0.12f, 0);
                adjustRotation = new Vector3(0, 170f, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "leaf":
                adjust = new Vector3(-0.03f, -0.18f, 0);
                adjustRotation = new Vector3(10f, 160, 10f);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "girl":
                adjust = new Vector3(0, -0.2f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "motorcycle":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(0, 230f, 0);
                adjustScale = Vector3.one * 0.13f;
                break;
            case "blouse":
                adjust = new Vector3(0, -0.25f, 0);
                adjustRotation = new Vector3(0, 160f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "cactus":
                adjust = new Vector3(0,-0.18f, 0);
                adjustRotation = new Vector3(0, 160f, 0);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "celery":
            case "cerely":
                adjust = new Vector3(0, -0.2f, 0);
                adjustRotation = new Vector3(0, 20f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "eraser":
                adjustRotation = new Vector3(-40, -17, 0);
                adjustScale = Vector3.one * 0.17f;
                break;
            case "eye":
                adjustRotation = new Vector3(0, 160, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "finger":
            case "nail":
                adjust = new Vector3(0, -0.15f, 0);
                adjustRotation = new Vector3(-6, 150, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "flute":
                adjust = new Vector3(0,-0.1f, 0);
                adjustRotation = new Vector3(0, 160, 0);
                adjustScale = Vector3.one * 0.05f;
                break;
            case "flan":
                adjust = new Vector3(0, -0.03f, 0);
                adjustRotation = new Vector3(-25f, 0, 0);
                adjustScale = Vector3.one * 0.17f;
                break;
            case "knoll":
                adjust = new Vector3(0, -0.03f, 0);
                adjustRotation = new Vector3(-5f, 0, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "wool":
                adjust = new Vector3(0, -0.18f, 0);
                adjustRotation = new Vector3(10, 20, 0);
                adjustScale = Vector3.one * 0.5f;
                break;
            // Four labels share one block. For "pink" the record is position (0, -0.15, 0),
            // rotation (0, 180, 0), scale (0.15, 0.15, 0.15) and audio "pink".
            case "blue":
            case "paint":
            case "pink":
            case "white":
                adjust = new Vector3(0,-0.15f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "watermelon":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(20f, 140, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "strainer":
                // The only rotation with a two-decimal component, x -23.74. The other axes are the
                // integers -32 and 16.
                adjustRotation = new Vector3(-23.74f, -32, 16);
                adjustScale = Vector3.one * 0.24f;
                break;
            case "tree":
                adjust = new Vector3(0,-0.14f, 0);
                adjustScale = Vector3.one * 0.05f;
                break;
            // Two labels share this block, which sets an offset and a scale but no rotation.
            case "colour":
            case "crayon_s":
                adjust = new Vector3(0, -0.05f, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "robot":
                adjust = new Vector3(0, -0.05f, 0);
                adjustRotation = new Vector3(0, 165, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "tray":
                adjustRotation = new Vector3(-20, 0, 0);
                // Writes the zero vector explicitly, so the offset equals the default.
                adjust = new Vector3(0, 0, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "fire":
                adjustRotation = new Vector3(0, 20f, 0);
                adjust = new Vector3(0, -0.16f, 0);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "mushroom":
                // Writes a zero rotation explicitly, equal to the default. Scale 1 gives (1, 1,
                // 1).
                adjustRotation = new Vector3(0, 0f, 0);
                adjust = new Vector3(0, -0.15f, 0);
                adjustScale = Vector3.one * 1f;
                break;
            case "turtle":
                adjustRotation = new Vector3(0, 160f, 0);
                // A y offset of -0.5 is, after "face_skin", the largest downward shift here.
                adjust = new Vector3(0, -0.5f, 0);
                adjustScale = Vector3.one * 0.5f;
                break;
            case "organ":
                adjust = new Vector3(0, -0.06f, 0);
                adjustRotation = new Vector3(0, 160f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "magic":
                adjust = new Vector3(0,-0.05f,0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "ice_cream":
                adjust = new Vector3(0, -0.18f,0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "cupcake":
                adjust = new Vector3(0, -0.12f,0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "alien":
                adjust = new Vector3(0, -0.15f,0);
                adjustScale = Vector3.one * 0.15f;
                adjustRotation = new Vector3(0, 160f,0);
                break;
            case "spaceship":
                adjust = new Vector3(0, -0.05f,0);
                adjustRotation = new Vector3(-30, 0,0);
                adjustScale = Vector3.one * 0.08f;
                break;
            // Two labels share this block, so both ids place the same way.
            case "blackboard":
            case "rosario_vera_blackboard":
                adjust = new Vector3(0, -0.15f,0);
                adjustRotation = new Vector3(0, 150,0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "pencil":
                adjust = new Vector3(0, -0.03f,0);
                // A non-uniform scale: x and y are 0.1 and z is 0.13, so z is 1.3 times the other
                // axes (0.13 / 0.1). Most other cases scale all axes equally through Vector3.one.
                adjustScale = new Vector3(0.1f, 0.1f, 0.13f);
                adjustRotation = new Vector3(60, -114,0);
                break;
            case "zeppelin":
                adjustRotation = new Vector3(0, -80f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "body_boy":
                adjust = new Vector3(0, -0.25f,0);
                adjustRotation = new Vector3(0, -180f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "braid":
                adjust = new Vector3(0, -0.2f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            // Sets only the offset. Rotation (0, 0, 0) and scale (0.15, 0.15, 0.15) come from the
            // defaults, and audio falls back to "brush".
            case "brush":
                adjust = new Vector3(0, -0.15f, 0);
                break;
            case "cello":
                adjustRotation = new Vector3(-40, 180f, 0);
                adjustScale = Vector3.one * 0.08f;
                break;
            case "clover":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.4f;
                break;
            case "coffee":
            case "cup":
                adjust = new Vector3(0,-0.08f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "companion_mini_house":
                adjust = new Vector3(0,-0.15f,0);
                adjustRotation = new Vector3(0, 180f,0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "cone":
                adjust = new Vector3(0, -0.15f,0);
                adjustRotation = new Vector3(0, 180f,0);
                // A non-uniform scale where y, at 0.3, is 1.5 times x and z, at 0.2.
                adjustScale = new Vector3(0.2f, 0.3f, 0.2f);
                break;
            // No scale is set, so this item keeps the 0.15 default.
            case "cradle":
                adjust = new Vector3(0, -0.15f,0);
                adjustRotation = new Vector3(0, 120f,0);
                break;
            case "crayon":
                adjust = new Vector3(0, -0.05f,0);
                adjustRotation = new Vector3(20, 0f, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "crayons":
                adjust = new Vector3(0, -0.2f,0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "donut":
                adjust = new Vector3(0, -0.04f,0);
                adjustRotation = new Vector3(-40, 0f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            // Sets only scale 0.6, which is four times the default.
            case "drum_stick":
                adjustScale = Vector3.one * 0.6f;
                break;
            case "frame":
                adjust = new Vector3(0, -0.12f,0);
                adjustRotation = new Vector3(0, 0f,0);
                adjustScale = Vector3.one * 0.5f;
                break;
            case "garlic":
                adjust = new Vector3(0, -0.15f,0);
                break;
            case "home":
                adjust = new Vector3(0, -0.14f, 0);
                adjustRotation = new Vector3(0, -145f, 0);
                adjustScale = Vector3.one * 0.17f;
                break;
            case "jaguar":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(20, 140f, 0);
                adjustScale = Vector3.one * 0.8f;
                break;
            case "juice":
                adjust = new Vector3(0, -0.15f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "lion":
                adjust = new Vector3(0, -0.15f,0);
                adjustRotation = new Vector3(0, 160, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "mammoth":
                adjust = new Vector3(0, -0.12f,0);
                adjustRotation = new Vector3(0, 190, 0);
                adjustScale = Vector3.one * 0.18f;
                break;
            // Scale 0.04 is about 0.27 of the default (0.04 / 0.15).
            case "nnandu":
                adjust = new Vector3(0, -0.1f,0);
                adjustRotation = new Vector3(0, 160, 0);
                adjustScale = Vector3.one * 0.04f;
                break;
            case "notebook":
                adjustRotation = new Vector3(0, 180, 0);
                adjustScale = Vector3.one * 0.45f;
                break;
            case "otter":
                adjust = new Vector3(0, -0.12f,0);
                adjustRotation = new Vector3(0, 160f,0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "stair":
                adjust = new Vector3(0, -0.1f,0);
                adjustRotation = new Vector3(0, 140f,0);
                adjustScale = Vector3.one * 0.08f;
                break;
            case "toilet_pump":
                adjust = new Vector3(0, -0.15f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            // Scale 0.05 is one third of the default on each axis.
            case "yeti":
                adjust = new Vector3(0, -0.17f,0);
                adjustRotation = new Vector3(0, 180f,0);
                adjustScale = Vector3.one * 0.05f;
                break;
            case "cupola":
            case "grapefruit":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(0, 180, 0);
                adjustScale = Vector3.one * 0.13f;
                break;
            // No scale is set, so the 0.15 default remains.
            case "extinguisher":
                adjust = new Vector3(0, -0.15f,0);
                adjustRotation = new Vector3(0, 90f,0);
                break;
            case "furniture":
                adjust = new Vector3(0, -0.1f,0);
                adjustRotation = new Vector3(0, 160f,0);
                break;
            case "plate":
                adjust = new Vector3(0, -0.05f,0);
                adjustRotation = new Vector3(0, 160f,0);
                adjustScale = Vector3.one * 0.15f;
                break;
            // Two labels share a scale-only block.
            case "dust":
            case "duster":
                adjustScale = Vector3.one * 0.2f;
                break;
            case "plant":
                adjust = new Vector3(0, -0.18f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "iron":
                adjust = new Vector3(0, -0.08f,0);
                adjustScale = Vector3.one * 0.17f;
                break;
            case "fist":
                adjustRotation = new Vector3(0, 160,0);
                adjustScale = Vector3.one * 0.6f;
                break;
            case "thread":
                adjust = new Vector3(0, -0.1f,0);
                break;
            // Scale 0.7 is about 4.67 times the default (0.7 / 0.15).
            case "egg_s":
                adjust = new Vector3(0, -0.12f,0);
                adjustScale = Vector3.one * 0.7f;
                break;
            case "flour":
                adjust = new Vector3(0, -0.15f,0);
                adjustScale = Vector3.one * 0.6f;
                break;
            case "flour_2":
                adjust = new Vector3(0, -0.15f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "mashed_potatoes":
                adjust = new Vector3(0, -0.1f,0);
                adjustRotation = new Vector3(-20, 0,0);
                adjustScale = Vector3.one * 0.3f;
                break;
            // Sets only rotation. Position stays (0, 0, 0) and scale stays (0.15, 0.15, 0.15).
            case "footprints":
                adjustRotation = new Vector3(-40, 0, 0);
                break;
            case "ice":
                adjust = new Vector3(0, -0.1f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "tshirt":
                adjust = new Vector3(0, -0.15f,0);
                adjustRotation = new Vector3(0, 180,0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "backpack":
                adjust = new Vector3(0, -0.13f,0);
                adjustRotation = new Vector3(0, 160f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            // Two labels share this block, which sets no scale, so both keep 0.15.
            case "baggage":
            case "bag":
                adjust = new Vector3(0, -0.14f,0);
                adjustRotation = new Vector3(0, 160f,0);
                break;
            case "cube":
                adjustScale = Vector3.one * 1.1f;
                break;
            case "clay":
                adjust = new Vector3(0, -0.05f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "spoon":
                adjustRotation = new Vector3(0, 30, 0);
                adjust = new Vector3(0, -0.15f,0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "rock":
                adjustScale = Vector3.one * 0.3f;
                break;
            case "lake":
                adjustRotation = new Vector3(-20, 0, 0);
                adjust = new Vector3(0, -0.12f, 0);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "town":
                adjustRotation = new Vector3(-20, 0, 0);
                adjust = new Vector3(0, -0.05f, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "tummy":
                adjustRotation = new Vector3(0, 180,0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "plane":
                adjust = new Vector3(0, -0.15f,0);
                adjustRotation = new Vector3(0, 160,0);
                adjustScale = Vector3.one * 0.15f;
                break;
            // Three labels share this block. Each returns position (0, -0.2, 0), rotation (0, 180,
            // 0) and scale 0.15, with its own id as audio.
            case "cx_cal11_max":
            case "cx_cal12_abril":
            case "cx_cal20_rex":
                adjust = new Vector3(0, -0.2f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "dragon":
                // The literal .1f equals 0.1f, so the offset is (0, -0.1, 0).
                adjust = new Vector3(0, -.1f, 0);
                adjustRotation = new Vector3(0, 170f, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "eating_cal20":
                adjust = new Vector3(0, -0.15f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "fox":
                adjust = new Vector3(0, -.1f, 0);
                adjustRotation = new Vector3(0, 230f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "genius":
                adjust = new Vector3(0, -0.18f, 0);
                adjustRotation = new Vector3(0, 170f, 0);
                adjustScale = Vector3.one * 0.15f;
                break;
            case "glove_s":
                adjust = new Vector3(0, -0.12f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.4f;
                break;
            case "happy":
                adjust = new Vector3(0, -0.05f, 0);
                adjustRotation = new Vector3(0, 160f, 0);
                adjustScale = Vector3.one * 0.14f;
                break;
            case "knife":
                adjust = new Vector3(0, -0.045f, 0);
                // Turns 20 around z in addition to 160 on y.
                adjustRotation = new Vector3(0, 160f, 20);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "lightball":
                adjust = new Vector3(0, -0.17f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "mouse":
            case "rat":
                adjust = new Vector3(0, -0.12f, 0);
                adjustRotation = new Vector3(0, 190f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            // The z rotation of 20 and scale of 0.3 match the "necklace" block below; only the y
            // offset differs, -0.025 here against -0.015 there.
            case "nail_clavo":
                adjust = new Vector3(0, -0.025f, 0);
                adjustRotation = new Vector3(0, 0, 20);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "necklace":
                adjust = new Vector3(0, -0.015f, 0);
                adjustRotation = new Vector3(0, 0, 20);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "nose":
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "panflute":
                adjust = new Vector3(0, 0.1f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            // Eight labels share a block that sets only a y offset of -0.1. Result for
            // "power_solar": position (0, -0.1, 0), rotation zero, scale (0.15, 0.15, 0.15), audio
            // "power_solar" and animationId {0}.
            case "power_coal":
            case "power_dam":
            case "power_gas":
            case "power_nuclear":
            case "power_petrol":
            case "power_solar":
            case "power_tilda":
            case "power_wind":
                adjust = new Vector3(0, -0.1f, 0);
                break;
            case "pudu":
                adjust = new Vector3(0, -0.014f, 0);
                adjustRotation = new Vector3(0f, 160f, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "pumpkin":
                adjustScale = Vector3.one * 0.3f;
                break;
            case "quetzal":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(0, 160f, 0);
                break;
            // Two labels share this block. No scale is set, so both keep 0.15.
            case "rosario_vera":
            case "rosario_vera_companion":
                adjust = new Vector3(0, -0.16f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                break;
            case "sharpener":
                adjust = new Vector3(0, -0.05f, 0);
                adjustRotation = new Vector3(0, 140, -40);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "shower":
                adjust = new Vector3(0, -0.02f, 0);
                adjustRotation = new Vector3(0, 140f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "skull":
                adjust = new Vector3(0, -0.12f, 0);
                adjustRotation = new Vector3(0, 180f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "soap":
                adjustRotation = new Vector3(-30, 0,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "sum":
                adjust = new Vector3(0, -0.12f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "tiger":
                adjust = new Vector3(0, -0.12f, 0);
                adjustRotation = new Vector3(0, 160, 0);
                adjustScale = Vector3.one * 0.22f;
                break;
            case "trouser":
                adjust = new Vector3(0, -0.09f, 0);
                adjustScale = Vector3.one * 0.25f;
                break;
            case "twins":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(0, 180, 0);
                adjustScale = Vector3.one * 0.12f;
                break;
            case "wombat":
                adjust = new Vector3(0, -0.08f, 0);
                adjustRotation = new Vector3(0, 140, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "athlete":
                adjust = new Vector3(0, -0.17f, 0);
                adjustRotation = new Vector3(0, 160f,0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "canoe":
                adjustRotation = new Vector3(0, 20f, 0);
                adjustScale = Vector3.one * 0.1f;
                break;
            case "canteen":
                adjust = new Vector3(0, -0.17f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "cherry":
            case "cherry_2":
                adjustScale = Vector3.one * 0.1f;
                adjust = new Vector3(0, -0.13f, 0);
                break;
            case "clap":
                adjust = new Vector3(0.04f, -0.15f, 0);
                adjustScale = Vector3.one * 0.2f;
                break;
            case "toxic":
                adjust = new Vector3(0, -0.12f, 0);
                break;
            // Two labels share this block, which sets offset and rotation but keeps the default
            // scale.
            case "sixth":
            case "text":
                adjust = new Vector3(0, -0.12f, 0);
                adjustRotation = new Vector3(0, 180, 0);
                break;
            case "squeezer":
                adjust = new Vector3(0, -0.1f, 0);
                adjustRotation = new Vector3(-40, 0f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            // Two labels share this block, which lowers the item by 0.22 and tilts it -40 on x.
            case "hotdog":
            case "hotdog_cl":
                adjust = new Vector3(0, -0.22f, 0);
                adjustRotation = new Vector3(-40, 0f, 0);
                adjustScale = Vector3.one * 0.5f;
                break;
            case "plastic":
                adjust = new Vector3(0, -0.25f, 0);
                adjustScale = Vector3.one * 0.35f;
                break;
            case "birthday":
                adjust = new Vector3(0, -0.2f, 0);
                break;
            case "plantation":
                adjust = new Vector3(0, -0.2f, 0);
                adjustScale = Vector3.one * 0.5f;
                break;
            case "explorer":
                adjust = new Vector3(0, -0.3f, 0);
                adjustRotation = new Vector3(0, 175f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "experiment":
                adjust = new Vector3(0, -0.12f, 0);
                break;
            // Sets only rotation, (45, 40, 0). Position and scale stay at their defaults.
            case "saber":
                adjustRotation = new Vector3(45, 40, 0);
                break;
            case "block_lego":
                adjustRotation = new Vector3(-45, 25, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "board":
                adjustRotation = new Vector3(50, 10, 0);
                break;
            case "library":
                adjust = new Vector3(0, -0.22f, 0);
                adjustRotation = new Vector3(0, 160f, 0);
                adjustScale = Vector3.one * 0.13f;
                break;
            case "sunscreen":
                adjust = new Vector3(0, -0.22f, 0);
                adjustRotation = new Vector3(0, 20f, 0);
                adjustScale = Vector3.one * 0.3f;
                break;
            case "hose":
                adjustRotation = new Vector3(0, 130, 0);
                break;
            // The last block in the switch. Scale 0.04 combines with a y drop of -0.22.
            case "hot_air":
                adjust = new Vector3(0, -0.22f, 0);
                adjustRotation = new Vector3(0, 20f, 0);
                adjustScale = Vector3.one * 0.04f;
                break;
        }
        // This runs after the switch, so it covers both unmatched ids and matched cases that chose
        // no sound. "ball" returns audio "ball", while "dolphin" keeps "Dolphin_Idle_4". A null id
        // matches no case, so audio is assigned null.
        audio = ( audio == "" ) ? id : audio;
        // Puts the five locals into a new ExperienceDataObj with an object initializer. The offset
        // goes to position, rotation and scale go to their same-named members, and animationId
        // receives the array built during this call.
        return new ExperienceDataObj
        {
            position = adjust,
            rotation = adjustRotation,
            scale = adjustScale,
            audio = audio,
            animationId = animationId
        };
    }
}
