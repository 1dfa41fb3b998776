/*
 * Handles a collectible that can be counted once per visible state. The renderer's enabled flag
 * marks whether it can still be taken: OnTriggerEnter clears it, and Reset sets it again along
 * with the starting position.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public class ItemCapture : MonoBehaviour
{
    // Use this for initialization
    void Awake()
    {
        mInitialPosition = transform.position;

        mRenderer = renderer;
        if (mRenderer == null)
        {
            // Falls back to a child renderer when the object itself has none.
            mRenderer = (Renderer)gameObject.GetComponentInChildren(typeof(Renderer));
        }
    }

    public void OnTriggerEnter(Collider collider)
    {
        if (collider.CompareTag("Player") && mRenderer.enabled)
        {
            PlayerStatus.Instance.AddItem();
            // The pickup sound plays only when the FX preference is 1.
            if (PlayerPrefs.GetInt("FX") == 1)
            {
                audio.Play();
            }
            mRenderer.enabled = false;
        }
    }

    public void Reset()
    {
        transform.position = mInitialPosition;
        mRenderer.enabled = true;
    }
    // Update is called once per frame
    void Update()
    {
    }

    private Vector3 mInitialPosition;
    private Renderer mRenderer;
}
