/*
 * Marks a scene object as a drop target with a zone type and a set of allowed target types, and
 * passes drops on to whatever handler is assigned to OnItemDropped.
 */
using System;
using UnityEngine;


public class DropZone : MonoBehaviour
{
    public DropZoneType dropZoneType;
    public AnimalTargetType[] allowedTypes;

    public Func<AnimalItemDefinition, Vector3, bool> OnItemDropped;


    /// <summary>
    /// Returns false when no handler is assigned, so the drop counts as rejected.
    /// </summary>
    public bool OnItemDrop(AnimalItemDefinition item, Vector3 worldPosition)
    {
        Func<AnimalItemDefinition, Vector3, bool> handler = OnItemDropped;
        if (handler != null) return handler(item, worldPosition);
        return false;
    }
}
