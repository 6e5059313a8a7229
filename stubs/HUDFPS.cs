// Stands in for HUDFPS (a frame-rate counter prefab): nothing is drawn, so it counts nothing.
using UnityEngine;

public class HUDFPS : MonoBehaviour
{
}
