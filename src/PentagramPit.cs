/*
 * Claims the pit for the first villager whose collider enters its trigger: shows the highlight,
 * locks that villager and reports the capture to the shared game instance.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PentagramPit : MonoBehaviour
{
    public GameObject highlight;
    /// <summary>
    /// Cleared on the first capture and never set back here, so a pit takes at most one villager.
    /// </summary>
    private bool isFree = true;
    // Use this for initialization
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnTriggerEnter(Collider other)
    {
        // If no highlight is assigned, villagers pass through uncaptured.
        if (other.tag.CompareTo("Villager") == 0 && isFree && highlight != null)
        {
            isFree = false;
            highlight.SetActive(true);
            VillagerController controller = other.GetComponent<VillagerController>();
            controller.LockMe();
            StaticGame.instance.captureVillager();
        }
    }
}
