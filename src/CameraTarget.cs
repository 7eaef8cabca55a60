using UnityEngine;

/// <summary>
/// A camera placement: the camera takes this transform's position and rotation.
/// </summary>
public class CameraTarget : MonoBehaviour {

    public void Apply(Camera _camera) {
        _camera.transform.position = transform.position;
        _camera.transform.rotation = transform.rotation;
    }
}
