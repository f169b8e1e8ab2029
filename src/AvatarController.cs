/*
 * Moves the avatar sideways each frame from the horizontal axis and jumps with an upward impulse
 * when Space is pressed and canJump is set. Contact with "ground" or "Mground" objects restores
 * canJump. Landing on "Mground" also parents the avatar to that object until it leaves. Each jump
 * schedules SetNeedJump three seconds later. The next OnCollisionStay2D call then consumes
 * needJump and restores canJump if that contact is "ground", covering the case where no new enter
 * event fires.
 */
using UnityEngine;

public class AvatarController : MonoBehaviour
{
    public float speed = 5;
   public bool canJump;
    bool needJump = false;

    public AudioClip jumpSound;
    public AudioClip landSound;

    void Update()
    {
        float direction;

        direction = Input.GetAxis("Horizontal");

        Vector3 position;
        position = this.transform.position;

        // The transform is moved directly, scaled by frame time. Example: axis 1, speed 5 and
        // deltaTime 0.02 move 0.1 units.
        position.x = position.x + direction * Time.deltaTime * speed;

        this.transform.position = position;
        GetComponent<Animator>().SetFloat("direction", direction);

        if (Input.GetKeyDown(KeyCode.Space) == true && canJump == true)
        {
            canJump = false;
            // Clearing velocity first makes every jump start from rest, so falling speed does not
            // shorten the jump.
            GetComponent<Rigidbody2D>().velocity = Vector2.zero;
            GetComponent<Rigidbody2D>().AddForce(new Vector2(0, 10), ForceMode2D.Impulse);
            GetComponent<Animator>().SetBool("Jump", true);
            AudioSource.PlayClipAtPoint(jumpSound, Camera.main.transform.position);
            // Invoke finds the method by its name string, so this must match SetNeedJump exactly.
            Invoke("SetNeedJump", 3.0f);
        }
    }

    private void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "ground")
        {
            canJump = true;
            GetComponent<Animator>().SetBool("Jump", false);
            AudioSource.PlayClipAtPoint(landSound, Camera.main.transform.position);
        }
        if (coll.gameObject.tag == "Mground")
        {
            // As a child of the platform, the avatar is carried along when the platform moves.
            this.transform.parent = coll.transform;

            canJump = true;
            GetComponent<Animator>().SetBool("Jump", false);
            AudioSource.PlayClipAtPoint(landSound, Camera.main.transform.position);
        }
    }
    private void OnCollisionExit2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "Mground")
        {
            this.transform.parent = null;
        }
    }

    private void OnCollisionStay2D(Collision2D collision)
    {
        // needJump is cleared on the first stay contact with any collider, so the fallback only
        // restores canJump if that contact is tagged "ground".
        if (needJump == true)
        {
            needJump = false;
            if (collision.gameObject.tag == "ground")
            {
                canJump = true;
                GetComponent<Animator>().SetBool("Jump", false);
            }
        }
    }

    void SetNeedJump()
    {
        needJump = true;
    }

}
