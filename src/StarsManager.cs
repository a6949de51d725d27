using UnityEngine;

// Marks a level object; its stars are kept in PlayerPrefs.
public class StarsManager : MonoBehaviour
{
}
