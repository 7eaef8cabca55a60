/*
 * Switches occlusion for the scene through a single static instance. Passing true turns on the
 * camera's occlusion culling and closes every listed portal, and false opens them and turns
 * culling off. Awake registers the instance, falls back to the main camera and starts with
 * occlusion off.
 */
using System.Collections.Generic;
using UnityEngine;

using Renvefen.Framework;

public class OcclusionManager : MonoBehaviour, IVerify
{
    [SerializeField]
    private List<OcclusionPortal> _portals;

    [SerializeField]
    private Camera mainCamera;

    static OcclusionManager _instance;

    void Awake()
    {
        _instance = this;

        if (mainCamera == null)
        {
            mainCamera = Camera.main;
        }

        SetOcclusion(false);
    }

    public static void SetOcclusion(bool state)
    {
        // Each failed precondition logs and returns before anything changes.
        if (_instance == null)
        {
            Debug.LogError("OcclusionManager._instance is null");
            return;
        }
        if (_instance._portals == null)
        {
            Debug.LogError("OcclusionManager._instance._portals is null");
            return;
        }
        if (_instance.mainCamera == null)
        {
            Debug.LogError("Camera.main is null");
            return;
        }


        for (int i = 0; i < _instance._portals.Count; i++)
        {
            // A null entry is logged and skipped, and the remaining portals are still set.
            if (_instance._portals[i] == null)
            {
                Debug.LogErrorFormat("_instance._portals[{0}]  is null", i);
            }
            else
                _instance._portals[i].open = !state;
        }

        _instance.mainCamera.useOcclusionCulling = state;
    }

    public void Verify(VerifyArgs args)
    {

    }
}
