using UnityEngine;
using UnityEngine.UI;

public class DisplayTotal : MonoBehaviour
{
    // Shows the total in the Text on this object.
    public void Display(int total)
    {
        GetComponent<Text>().text = total.ToString();
    }
}
