/*
 * A component with no members, adding no behaviour of its own.
 */
using UnityEngine;

public class SocialManager : MonoBehaviour
{
}
