using UnityEngine;
using UnityEngine.UI;

public class PlayerHandler : MonoBehaviour
{
    // Set while the car is inside a crossing, where stop lines give no penalty.
    public bool inCrossroad;
    public Text takenPointsLabel;

    public void TakenPointsLabelText(string text)
    {
        takenPointsLabel.text = text;
    }
}
