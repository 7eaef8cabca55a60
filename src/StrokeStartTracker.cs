/*
 * Holds two flags, both true by default, on an object that must also carry an AnimalBox.
 */
using UnityEngine;

[RequireComponent(typeof(AnimalBox))]
public class StrokeStartTracker : MonoBehaviour
{
	public bool enableStroke = true;
	public bool enableBrush = true;
}
