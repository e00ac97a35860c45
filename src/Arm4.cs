/*
 * Drives a grabbing arm that, on a Joystick1Button0 or "k" press, grows its y scale while its
 * local position moves toward -y, then shrinks back to a fixed rest point, catching numbered
 * objects it touches on the way. Update steps through idle, extending and retracting, tracked by
 * moveStart and moveOn, with LineDrawPlus and LineDrawMinus changing the cached length and
 * position each frame. OnTriggerEnter2D scores tags "1" to "25" through the GameManager found in
 * Start, carries the object along and destroys it, while a Bomb or Enemy tag destroys the arm.
 * GetD and OnTriggerExit2D reopen the catch gate and the pickup sound.
 */
using UnityEngine;

public class Arm4 : MonoBehaviour
{
    Vector2 lineLength; //물체의 원래 x와 y 길이와 y의 길이가 점차 늘어나는 lineLenth.y를 이용해 선 그리기
    Vector2 linePosition; //물체의 원래 위치와 y위치가 점차 변하는 linePositon.y를 이용해 앞으로 진행하기
    public bool moveOn; //다시 집게발이 돌아오면 moveOn이 작동하며 놓을 때 체크해주는 bool값
    bool moveStart; //게임 처음 시작 시에 moveStart값이 작동하며 체크해주는 bool값
    /// <summary>
    /// Disabled while idle and re-enabled on every moving frame, so a disable from OnTriggerEnter2D
    /// only holds until the next Update.
    /// </summary>
    BoxCollider2D box;
    /// <summary>
    /// Last caught tag number, 1 to 25; it survives the return to rest, so GetNumber4 keeps giving
    /// the previous catch.
    /// </summary>
    public int getNumber;
    public AudioClip armSound;
    public AudioClip getSound;
    AudioSource audioSource;
    /// <summary>
    /// Lets the arm sound start once per swing; cleared only when retraction completes.
    /// </summary>
    bool armSoundOnce;
    /// <summary>
    /// Holds off the pickup sound until OnTriggerExit2D resets it, so overlapping triggers do not
    /// restart the clip.
    /// </summary>
    bool getSoundOnce;
    GameObject gameManager;
    GameManager manager;
    public GameObject explsionEffect;
    public AudioClip explosionSound;
    /// <summary>
    /// Gate for catching: once set by a trigger it stays set for 1.8 seconds until GetD clears it.
    /// </summary>
    bool getOnce;
    // Start is called before the first frame update
    void Start()
    {
        // Requires a scene object named GameManager with a GameManager component; a null from Find
        // makes the next line throw.
        gameManager = GameObject.Find("GameManager");
        manager = gameManager.GetComponent<GameManager>();
        audioSource = GetComponent<AudioSource>();
        box = GetComponent<BoxCollider2D>();
        // These Start values seed only the first swing; every completed retraction replaces them
        // with the rest pose.
        lineLength = transform.localScale; //lineLenth 변할 y값을 위치값으로 대입
        linePosition = transform.localPosition; //linePositon 변할 y값을 위치값으로 대입
    }

    // Update is called once per frame
    void Update()
    {
        // Every idle frame forces the rest pose, which also clears the slight overshoot past rest
        // left by the final LineDrawMinus step.
        if (moveStart == false)
        {
            transform.localScale = new Vector2(1, 0.3f);
            transform.localPosition = new Vector2(-0.197f, -0.729f);
            box.enabled = false;
        }

        // Evaluated before the input check, so the collider and arm sound come on one frame after
        // the press.
        if (moveStart == true)
        {
            box.enabled = true;
            if (armSoundOnce == false)
            {
                armSoundOnce = true;
                audioSource.clip = armSound;
                audioSource.Play();
            }
        }

        // Firing is blocked unless the Aim axis is exactly zero, and presses while moveStart is
        // already true are ignored.
        if (Input.GetAxis("Aim") == 0)
        {
            if ((Input.GetKeyDown(KeyCode.Joystick1Button0) && moveStart == false || Input.GetKeyDown("k") && moveStart == false))
            {
                moveStart = true;
            }
        }
        // 물체가 앞으로 나아가는 로직. 물체 길이가 원래 길이보다 2배까지 커지지 않았고 moveOn bool값이 false일 때만 실행한다.
        if (moveStart == true && moveOn == false)
        {
            // Runs in the press frame because it follows the input check; at 10 units per second
            // the length passes 2 from 0.3 in about 0.17 seconds.
            LineDrawPlus();

            // How far past 2 it ends depends on the last frame time, e.g. 1.95 + 10 × 0.016 =
            // 2.11.
            if (lineLength.y > 2f)
            {
                moveOn = true;
            }
        }

        // 물체가 다시 원래의 위치로 돌아오는 로직. 물체 길이가 원래 길이보다 2배 커졌고 moveOn bool값이 true 일 때만 실행한다.
        if (moveStart == true && moveOn == true)
        {
            LineDrawMinus();

            // Once length drops under 0.3 both cached vectors go back to the rest values and the
            // flags are cleared, so Update is idle again on the next frame.
            if (lineLength.y < 0.3)
            {
                lineLength = new Vector2(1, 0.3f);
                linePosition = new Vector2(-0.197f, -0.729f);
                armSoundOnce = false;
                moveOn = false;
                moveStart = false;
            }
        }
    }

    // 아래 메서드는 물체가 앞으로 나아가는 메서드이다. lineLength 값의 y에 2배까지 더해줘 점차 물체의 y 길이가 증가하도록 만들고, linePosition 값의 y도 점차 더해주어 물체가 앞으로 나아가도록 한다.
    private void LineDrawPlus()
    {
        // Length grows by 10 × deltaTime while position y falls by the same amount, so this arm
        // extends toward -y from its rest point.
        lineLength.y += 10 * Time.deltaTime;
        linePosition.y -= 10 * Time.deltaTime;
        transform.localPosition = linePosition;
        transform.localScale = lineLength;
    }

    // 아래 메서드는 물체가 처음 위치로 돌아가는 메서드이다. lineLength 값의 y에 원래 y 값으로 돌아가도록 점차 빼준 값을 대입해주고, linePosition 값의 y도 원래 위치로
    // 돌아오도록 점차 빼준 값을 대입해준다.
    private void LineDrawMinus()
    {
        lineLength.y -= 10 * Time.deltaTime;
        // Reverses both steps of LineDrawPlus: shrinks the length and raises position y back
        // toward the rest pose.
        linePosition.y += 10 * Time.deltaTime;
        transform.localPosition = linePosition;
        transform.localScale = lineLength;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Plays on the first trigger whatever its tag, then waits for some collider to exit before
        // it can play again.
        if (getSoundOnce == false)
        {
            getSoundOnce = true;
            audioSource.clip = getSound;
            audioSource.Play();
        }
        // Update turns the collider back on next frame while the arm is moving, so this only
        // pauses detection briefly.
        box.enabled = false;
        // Every trigger that gets through here locks the gate and schedules GetD even if no
        // numbered tag matches, blocking catches for 1.8 seconds.
        if(getOnce == false)
        {
            getOnce = true;
        // Only one of the 25 exclusive tag branches can match; it calls BombPlus and GetScore1,
        // records the number (tag "12" gives getNumber 12), parents the object to the arm so it
        // follows, and destroys it 0.5 seconds later.
        if (collision.gameObject.tag == "1")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 1;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "2")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 2;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "3")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 3;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "4")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 4;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "5")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 5;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "6")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 6;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "7")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 7;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "8")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 8;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "9")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 9;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "10")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 10;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "11")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 11;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "12")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 12;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "13")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 13;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "14")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 14;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "15")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 15;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "16")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 16;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "17")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 17;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "18")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 18;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "19")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 19;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "20")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 20;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "21")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 21;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "22")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 22;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "23")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 23;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "24")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 24;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        if (collision.gameObject.tag == "25")
        {
            manager.BombPlus();
            manager.GetScore1();

            getNumber = 25;
            collision.transform.parent = transform;
            Destroy(collision.gameObject, 0.5f);
        }
        // GetD is looked up by name, so renaming it leaves getOnce set for good.
        Invoke("GetD", 1.8f);
        }
        // Sits outside the getOnce gate, so a Bomb or Enemy hit destroys the arm even while
        // catches are locked out.
        if (collision.gameObject.tag == "Bomb" || collision.gameObject.tag == "Enemy")
        {
            manager.BallDestroy();
            Destroy(collision.gameObject);
            // The explosion appears at the arm's current position and rotation before the arm is
            // removed.
            Instantiate(explsionEffect, transform.position, transform.rotation);
            Destroy(gameObject);
        }
    }

    void GetD()
    {
        getOnce = false;
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        // An exit by any collider re-arms the pickup sound, not only the caught object's.
        getSoundOnce = false;
    }

    /// <summary>
    /// Gives the starting field value until the first catch, then the most recent catch's number.
    /// </summary>
    public int GetNumber4()
    {
        return getNumber;
    }
}
