/*
 * Declares an empty player component with no fields or behavior.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    
}
