/*
 * Fights fires with particles. Each particle collision with an object named "Fire" lowers that
 * fire's particle cap. At 5 or fewer, the fire loses its BoxCollider, stops emitting and advances
 * the progress bar. In level 6 the eleventh fire put out triggers a blink and, 1.5 s later, a
 * switch to the on-foot character.
 */
using DG.Tweening;
using UnityEngine;

public class SandParticles : MonoBehaviour
{
    public GameObject hidObjects;
    public GameObject activeObjects;
    public GameObject characterConstols;
    public GameObject driveControls;
    public GameObject fireBrigadeControls;
    ParticleSystem particles;
    public float reduceValue = 0.05f;
    int count;

    private void Start()
    {

    }

    private void OnParticleCollision(GameObject other)
    {
        print("Collision with: " + other.gameObject.name);
        if (other.gameObject.name == "Fire")
        {
            particles = other.GetComponent<ParticleSystem>();
            // Each collision takes reduceValue of the fire's particle cap, at least one particle.
            particles.maxParticles -= Mathf.CeilToInt(particles.maxParticles * reduceValue);

            var em = particles.emission;

            if (particles.maxParticles <= 5)
            {
                Destroy(other.gameObject.GetComponent<BoxCollider>());
                em.enabled = false;
                FindObjectOfType<ProgressBar>().Progress(100);
                // Counts put-out fires for this component only.
                count++;

                print("Count: " + count);

                if (Preferences.Instance.Level == 6 && count >= 11)
                {
                    print("Switch to character Now");
                    FindObjectOfType<GameManager>().BlinkingScreen();
                    Invoke("SwitchToCharacter", 1.5f);
                }
            }
        }
    }

    /// <summary>
    /// Swaps the visible object sets and controls, updates the story and briefing, and deactivates
    /// the FireBrigade object.
    /// </summary>
    void SwitchToCharacter()
    {
        hidObjects.SetActive(false);
        activeObjects.SetActive(true);
        FindObjectOfType<MissionAI>().txtStory.text = "Follow arrows and save kid laying inside the building";
        FindObjectOfType<MissionAI>().ShowBriefening();
        characterConstols.SetActive(true);
        driveControls.SetActive(false);
        fireBrigadeControls.SetActive(false);
        FindObjectOfType<FireBrigade>().gameObject.SetActive(false);
    }
}
