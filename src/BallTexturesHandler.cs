/*
 * At Start, applies the ball texture at the stored selection index to this object's own material,
 * so that index must lie within AvailableBalls.
 */
using UnityEngine;

public class BallTexturesHandler : MonoBehaviour
{
    public Texture[] AvailableBalls;
    public Texture defaultTexture;

    private Material _ballMaterial;
    // Use this for initialization
    void Start()
    {
        _ballMaterial = GetComponent<MeshRenderer>().material;
        ResetBallTexture();
    }

    private void ResetBallTexture()
    {
        Debug.Log(PreferenceManager.GetCurrentSelectedBall + "current index");
        _ballMaterial.mainTexture = AvailableBalls[PreferenceManager.GetCurrentSelectedBall];
    }
}
