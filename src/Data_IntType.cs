/*
 * Component holding one public integer for the inspector or other code.
 */
using UnityEngine;

public class Data_IntType : MonoBehaviour {
    public int data;
}
