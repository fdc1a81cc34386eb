using UnityEngine;
using UnityEngine.UI;

public class Meteor : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    /// <summary>
    /// Only a goat hit destroys the meteor; other collisions leave it in place.
    /// </summary>
    void OnCollisionEnter(Collision collision)
    {
        GameObject go = collision.gameObject;
        if (go.tag.CompareTo("Goat") == 0)
        {
            go.GetComponent<GoatController>().HP -= 50.0f;
            Destroy(this.gameObject);
        }
    }
}
