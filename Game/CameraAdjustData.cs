/*
 * Holds a camera rig's setup as plain serializable numbers and copies it to and from a
 * CameraFollow. Serialize reads the target's local position, the first camera's local rotation,
 * local position, field of view and far clip plane, the second camera's local position and
 * rotation, and the follow distance, height, shift and damping values. Deserialize writes them
 * back. Array fields are applied only when present with the expected length, while scalar fields
 * are always written. Serialize indexes cam[0] and cam[1], so it needs at least two cameras.
 */
using UnityEngine;

[System.Serializable]
public class CameraAdjustData
{
    /// <summary>
    /// Neither Serialize nor Deserialize reads or writes this field.
    /// </summary>
    public int id;

    //targetPos
    public float[] targetPos;
    //rotation
    public float[] rotation;
    //distance
    public float distance = 10;
    //height
    public float height = 5;
    //shift
    public float shift = 0;
    //heightDamping
    public float heightDamping = 2;
    //shiftDamping
    public float shiftDamping = 3;
    //distanceDamping
    public float distanceDamping = 10;

    //FOV
    public float fieldOfView;
    /// <summary>
    /// Taken from the first camera, but Deserialize applies it to every camera in cam.
    /// </summary>
    public float farClipPlane;
    //cam2LPos
    public float[] cam2LPos;
    //cam2Rot
    public float[] cam2Rot;
    //cam1LPos
    public float[] cam1LPos;

    public void Serialize(CameraFollow cameraFollow)
    {
        Transform targetTrans = cameraFollow.target;
        targetPos = new float[] { targetTrans.localPosition.x, targetTrans.localPosition.y, targetTrans.localPosition.z };
        Transform followLTrans = cameraFollow.cam[0].transform;
        // Stored as raw quaternion components in x, y, z, w order, which matches the Quaternion
        // constructor order used in Deserialize.
        rotation = new float[] { followLTrans.localRotation.x, followLTrans.localRotation.y, followLTrans.localRotation.z, followLTrans.localRotation.w };
        distance = cameraFollow.distance;
        height = cameraFollow.height;
        shift = cameraFollow.shift;
        heightDamping = cameraFollow.heightDamping;
        shiftDamping = cameraFollow.shiftDamping;
        distanceDamping = cameraFollow.distanceDamping;
        fieldOfView = cameraFollow.cam[0].fieldOfView;
        farClipPlane = cameraFollow.cam[0].farClipPlane;
        cam1LPos = new float[] { followLTrans.localPosition.x, followLTrans.localPosition.y, followLTrans.localPosition.z };
        cam2LPos = new float[] { cameraFollow.cam[1].transform.localPosition.x,
            cameraFollow.cam[1].transform.localPosition.y,
            cameraFollow.cam[1].transform.localPosition.z
        };
        cam2Rot = new float[] { cameraFollow.cam[1].transform.localRotation.x,
           cameraFollow.cam[1].transform.localRotation.y,
           cameraFollow.cam[1].transform.localRotation.z,
           cameraFollow.cam[1].transform.localRotation.w,
        };
    }

    public void Deserialize(CameraFollow cameraFollow)
    {
        // A null or wrongly sized array leaves the current transform value untouched instead of
        // throwing on indexing.
        if (targetPos != null && targetPos.Length == 3)
        {
            cameraFollow.target.localPosition = new Vector3(targetPos[0], targetPos[1], targetPos[2]);
        }
        if (rotation != null && rotation.Length == 4)
        {
            cameraFollow.cam[0].transform.localRotation = new Quaternion(rotation[0], rotation[1], rotation[2], rotation[3]);
        }
        // These are written unconditionally, so a freshly constructed instance applies its
        // defaults (distance 10, height 5, shift 0, and so on).
        cameraFollow.shift = shift;
        cameraFollow.distance = distance;
        cameraFollow.height = height;
        cameraFollow.heightDamping = heightDamping;
        cameraFollow.shiftDamping = shiftDamping;
        cameraFollow.distanceDamping = distanceDamping;

        // Every camera in the array gets the same values, so with cameras A and B, B receives the
        // field of view that Serialize read from A.
        for (int i = 0; i < cameraFollow.cam.Length; i++)
        {
            cameraFollow.cam[i].fieldOfView = fieldOfView;
            cameraFollow.cam[i].farClipPlane = farClipPlane;
        }
        if (cam1LPos != null && cam1LPos.Length == 3)
        {
            cameraFollow.cam[0].transform.localPosition = new Vector3(cam1LPos[0], cam1LPos[1], cam1LPos[2]);
        }
        if (cam2LPos != null && cam2LPos.Length == 3)
        {
            cameraFollow.cam[1].transform.localPosition = new Vector3(cam2LPos[0], cam2LPos[1], cam2LPos[2]);
        }
        if (cam2Rot != null && cam2Rot.Length == 4)
        {
            cameraFollow.cam[1].transform.localRotation = new Quaternion(cam2Rot[0], cam2Rot[1], cam2Rot[2], cam2Rot[3]);
        }
    }
}
