/*
 * Makes a sprite draggable toward one target collider. While it is dragged it follows the pointer,
 * and when released off target it eases back to its start position. Touching the target while
 * dragging snaps it there, counts a match on the Puzzle two levels up and clears target, which
 * ends all further dragging.
 */
using UnityEngine;

public class PuzzlePieces : MonoBehaviour
{
    [SerializeField] private Collider2D target;

    private Vector3 beginPosition;
    private bool dragging;
    private bool inPlace;

    private void Start()
    {
        beginPosition = transform.position;
    }

    private void Update()
    {
        if (dragging)
        {
            GetComponent<Rigidbody2D>().MovePosition
                (new Vector2(Camera.main.ScreenToWorldPoint(Input.mousePosition).x,
                    Camera.main.ScreenToWorldPoint(Input.mousePosition).y));
        }
        else if (!inPlace)
        {
            if (Vector3.Distance(transform.position, beginPosition) > 0.05f)
            {
                // The piece moves 10% of the remaining gap each frame, so 1 unit away becomes 0.9
                // and then 0.81, until within 0.05 it snaps exactly.
                transform.position =
                    Vector3.Lerp(transform.position, beginPosition, 0.1f);
            }
            else
            {
                transform.position = beginPosition;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D trigger)
    {
        if (trigger == target && dragging)
        {
            GameObject.Find("Shining").GetComponent<AudioSource>().Play();

            GameObject.Find("Star").transform.position = trigger.transform.position;
            GameObject.Find("Star").GetComponent<ParticleSystem>().Play();

            inPlace = true;

            transform.position = target.transform.position;

            transform.parent.parent.GetComponent<Puzzle>().AddMatchIndex();

            GameObject.Find("Match").GetComponent<AudioSource>().Play();

            // With target null, Drag ignores every later call, so a placed piece stays put.
            target = null;

            dragging = false;
        }
    }

    private void OnTriggerExit2D(Collider2D trigger)
    {
        // After a match target is null, so exits no longer reset inPlace.
        if (trigger == target)
        {
            inPlace = false;
        }
    }

    public void Drag(bool drag)
    {
        if (target != null)
        {
            dragging = drag;

            if (dragging)
            {
                GameObject.Find("Drag").GetComponent<AudioSource>().Play();

                transform.SetAsLastSibling();
            }
        }
    }
}
