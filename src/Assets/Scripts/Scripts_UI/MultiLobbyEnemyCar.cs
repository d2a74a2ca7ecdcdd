using System.Collections.Generic;
using UnityEngine;

// The opponent's car in the VS lobby, tuned with parts for its skill levels as Testrotation tunes the player's:
// one part of five per skill (levels 1-3, 4-5, 6-7, 8-9, 10), and for the magnet that many gauge segments.
public class MultiLobbyEnemyCar : MonoBehaviour
{
    public List<GameObject> _ListMuffler;   // booster
    public List<GameObject> _ListBrake;     // slow
    public List<GameObject> _ListAntenna;   // lucky
    public List<GameObject> _ListGauge;     // magnet
    public List<GameObject> _ListBumper;    // bumper
    public List<GameObject> _ListSpoiler;   // time

    public void SetCostomParts(int booster, int slow, int luck, int magnet, int bumper, int time)
    {
        SetPart(_ListMuffler, booster);
        SetPart(_ListBrake, slow);
        SetPart(_ListAntenna, luck);
        SetPart(_ListBumper, bumper);
        SetPart(_ListSpoiler, time);

        // The magnet gauge lights every segment up to its step. Step 2 lights segments 0-2, and
        // level 0 (step -1) lights none.
        int temp_step = PartStep(magnet);
        for (int i = 0; i < _ListGauge.Count; i++)
        {
            _ListGauge[i].SetActive(i <= temp_step);
        }
    }

    void SetPart(List<GameObject> parts, int level)
    {
        int temp_step = PartStep(level);
        for (int i = 0; i < parts.Count; i++)
        {
            // Only the part for the step is shown, so level 0 hides them all.
            parts[i].SetActive(i == temp_step);
        }
    }

    // -1: no part (level 0)
    int PartStep(int level)
    {
        // For example, level 7 gives 2, and 10 or more gives 4.
        if (level >= 10) return 4;
        if (level >= 8) return 3;
        if (level >= 6) return 2;
        if (level >= 4) return 1;
        if (level >= 1) return 0;
        return -1;
    }
}
