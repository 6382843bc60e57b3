using UnityEngine;

public class Cover_LNN2 : Letter
{
    public GameObject GetCharacter()
    {
        // Load the prefab from the asset bank
        var x = Instantiate(GetComponentInParent<AsyncExperienceLoader>().bank.GetAsset<GameObject>("cover_lnn2_ar"));

        // Name could be anything
        x.name = "Solar System";

        // Position the layout. Default position is 0,0,0.
        // Placed below 0 so the character appears in the center of the marker.
        SetPosition(x, 0, -0.59f, 0f);

        // Use a background display bound to the marker
        x.AddComponent<WaterBackgroundDisplay>().SetNameTrackable("cover_book_lnn2_marker", 1);

        return x;
    }
}
