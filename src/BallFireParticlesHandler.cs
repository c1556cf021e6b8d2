/*
 * Swaps the ball between normal and fire particle effects. Activating fire also spawns a goal
 * animation under the canvas, and deactivating it restores the normal effect.
 */
using UnityEngine;

public class BallFireParticlesHandler : MonoBehaviour
{
    public GameObject FireParticles;
    public GameObject NormalParticles;
    public GameObject goalAnimation;
    public Transform canvasParent;

    public int GoalCounter;
    // Start is called before the first frame update
    private void Start()
    {
        FireParticles.SetActive(false);
        NormalParticles.SetActive(true);
    }

    public void ActivateFireBall()
    {
        FireParticles.SetActive(true);
        NormalParticles.SetActive(false);

        Instantiate(goalAnimation, canvasParent);
    }
    public void DeactivateFireBall()
    {
        FireParticles.SetActive(false);
        NormalParticles.SetActive(true);
    }
}
