/*
 * Drives a grabbing arm that, on a button press, stretches along its local y axis and then shrinks
 * back, catching numbered objects it touches on the way. Update runs a three-stage cycle held in
 * moveStart and moveOn: idle (pinned to a fixed scale and position with the collider off),
 * extending, and retracting, with LineDrawPlus and LineDrawMinus doing the per-frame steps.
 * OnTriggerEnter2D handles hits: a tag from "1" to "25" scores through the GameManager found in
 * Start and parents the object to the arm before destroying it, while a Bomb or Enemy tag destroys
 * the arm itself. GetD and OnTriggerExit2D clear the one-shot flags that limit catches and the
 * pickup sound.
 */
using UnityEngine;

public class Arm3 : MonoBehaviour
{
    Vector2 lineLength; //물체의 원래 x와 y 길이와 y의 길이가 점차 늘어나는 lineLenth.y를 이용해 선 그리기
    Vector2 linePosition; //물체의 원래 위치와 y위치가 점차 변하는 linePositon.y를 이용해 앞으로 진행하기
    public bool moveOn; //다시 집게발이 돌아오면 moveOn이 작동하며 놓을 때 체크해주는 bool값
    bool moveStart; //게임 처음 시작 시에 moveStart값이 작동하며 체크해주는 bool값
    /// <summary>
    /// Off while idle and switched on again on every moving frame by Update, so the disable in
    /// OnTriggerEnter2D only lasts until the next frame.
    /// </summary>
    BoxCollider2D box;
    /// <summary>
    /// Tag number of the last caught object, from 1 to 25; nothing clears it when the arm returns,
    /// so GetNumber3 keeps reporting the previous catch.
    /// </summary>
    public int getNumber;
    public AudioClip armSound;
    public AudioClip getSound;
    AudioSource audioSource;
    /// <summary>
    /// Makes the arm sound start once per swing; set when it plays and cleared when retraction
    /// finishes.
    /// </summary>
    bool armSoundOnce;
    /// <summary>
    /// Keeps the pickup sound from restarting on each new trigger until OnTriggerExit2D clears it.
    /// </summary>
    bool getSoundOnce;
    GameObject gameManager;
    GameManager manager;
    public GameObject explsionEffect;
    public AudioClip explosionSound;
    /// <summary>
    /// While true, numbered objects are ignored; it stays true for 1.8 seconds after a trigger
    /// passes the gate, until GetD runs.
    /// </summary>
    bool getOnce;
    // Start is called before the first frame update
    void Start()
    {
        // The scene needs an object named GameManager carrying a GameManager component; if Find
        // returns null, the next line throws.
        gameManager = GameObject.Find("GameManager");
        manager = gameManager.GetComponent<GameManager>();
        audioSource = GetComponent<AudioSource>();
        box = GetComponent<BoxCollider2D>();
        // Only the first swing starts from these values; each finished retraction overwrites both
        // vectors with the rest pose used in Update.
        lineLength = transform.localScale; //lineLenth 변할 y값을 위치값으로 대입
        linePosition = transform.localPosition; //linePositon 변할 y값을 위치값으로 대입
    }

    // Update is called once per frame
    void Update()
    {
        // While idle the transform is pinned to the rest pose every frame, which also undoes the
        // small undershoot left by the last LineDrawMinus step.
        if (moveStart == false)
        {
            transform.localScale = new Vector2(1, 0.3f);
            transform.localPosition = new Vector2(0.187f, 0.721f);
            box.enabled = false;
        }

        // This block runs before the input check, so on the press frame the collider and arm sound
        // start only on the following frame.
        if (moveStart == true)
        {
            box.enabled = true;
            if(armSoundOnce == false)
            {
                armSoundOnce = true;
                audioSource.clip = armSound;
                audioSource.Play();
            }
        }
        // Launching needs the Aim axis to read exactly zero, and the moveStart tests make a press
        // during a swing do nothing.
        if (Input.GetAxis("Aim") == 0)
        {
            if ((Input.GetKeyDown(KeyCode.Joystick1Button3) && moveStart == false || Input.GetKeyDown("i") && moveStart == false))
            {
                moveStart = true;
            }
        }
        // 물체가 앞으로 나아가는 로직. 물체 길이가 원래 길이보다 2배까지 커지지 않았고 moveOn bool값이 false일 때만 실행한다.
        if (moveStart == true && moveOn == false)
        {
            // Runs on the same frame as the press, since it follows the input check; at 10 units
            // per second, length goes from 0.3 past 2 in about 0.17 seconds.
            LineDrawPlus();

            // The overshoot depends on the last deltaTime, e.g. 1.95 + 10 × 0.016 = 2.11 before
            // retraction starts.
            if (lineLength.y > 2f)
            {
                moveOn = true;
            }
        }

        // 물체가 다시 원래의 위치로 돌아오는 로직. 물체 길이가 원래 길이보다 2배 커졌고 moveOn bool값이 true 일 때만 실행한다.
        if (moveStart == true && moveOn == true)
        {
            LineDrawMinus();

            // Below 0.3 the cached vectors are reset to the rest values so the next swing starts
            // from the same pose, and clearing the flags returns Update to idle on the next frame.
            if (lineLength.y < 0.3)
            {
                lineLength = new Vector2(1, 0.3f);
                linePosition = new Vector2(0.187f, 0.721f);
                armSoundOnce = false;
                moveOn = false;
                moveStart = false;
            }
        }
    }

    // 아래 메서드는 물체가 앞으로 나아가는 메서드이다. lineLength 값의 y에 2배까지 더해줘 점차 물체의 y 길이가 증가하도록 만들고, linePosition 값의 y도 점차 더해주어 물체가 앞으로 나아가도록 한다.
    private void LineDrawPlus()
    {
        // Scale and position both step by 10 × deltaTime along +y; the cached vectors, not the
        // transform, carry the running values between frames.
        lineLength.y += 10 * Time.deltaTime;
        linePosition.y += 10 * Time.deltaTime;
        transform.localPosition = linePosition;
        transform.localScale = lineLength;
    }

    // 아래 메서드는 물체가 처음 위치로 돌아가는 메서드이다. lineLength 값의 y에 원래 y 값으로 돌아가도록 점차 빼준 값을 대입해주고, linePosition 값의 y도 원래 위치로
    // 돌아오도록 점차 빼준 값을 대입해준다.
    private void LineDrawMinus()
    {
        // Subtracts the same step LineDrawPlus adds, so scale and position shrink back together
        // toward the rest pose.
        lineLength.y -= 10 * Time.deltaTime;
        linePosition.y -= 10 * Time.deltaTime;
        transform.localPosition = linePosition;
        transform.localScale = lineLength;
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // The pickup sound plays on the first trigger of any tag and not again until some collider
        // leaves the trigger.
        if (getSoundOnce == false)
        {
            getSoundOnce = true;
            audioSource.clip = getSound;
            audioSource.Play();
        }
        box.enabled = false;
        
        // Any trigger passing this gate, matched tag or not, locks it and schedules GetD, so an
        // unnumbered hit also blocks catches for 1.8 seconds.
        if(getOnce == false)
        {
            getOnce = true;
        // Tags are exclusive, so at most one of the 25 branches below runs; each calls BombPlus
        // and GetScore1, stores the tag's number (tag "7" gives getNumber 7), parents the object
        // to the arm so it moves with it, and destroys it after 0.5 seconds.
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
        // Invoke finds GetD by name, so renaming that method stops getOnce from ever being reset.
        Invoke("GetD", 1.8f);
    }

        // Checked outside the getOnce gate, so a Bomb or Enemy hit ends the arm even during the
        // 1.8-second lockout.
        if (collision.gameObject.tag == "Bomb" || collision.gameObject.tag == "Enemy")
        {
            manager.BallDestroy();
            Destroy(collision.gameObject);
            // Spawned at the arm's current position and rotation, before the arm itself is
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
        // Any collider leaving, not just the one caught, re-arms the pickup sound.
        getSoundOnce = false;
    }

    /// <summary>
    /// Returns the field's starting value before the first catch, and afterwards the number of the
    /// most recent catch.
    /// </summary>
    public int GetNumber3()
    {
        return getNumber;
    }
}
