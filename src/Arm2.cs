using UnityEngine;

/// <summary>
/// The mirror of Arm on the other side: it fires with J1 button 2 or the J key and extends toward
/// -x.
/// </summary>
public class Arm2 : MonoBehaviour
{
    Vector2 lineLength;     //팔 길이
    Vector2 linePosition;   //팔 포지션

    public bool moveOn;     //왕복운동도 했는지 체크
    bool moveStart;         //팔이 늘어나기 시작하는지 체크

    BoxCollider2D box;

    public int getNumber;           //내가 잡은 블럭이 뭔지

    public AudioClip armSound;          //팔이 늘어나는 소리
    public AudioClip getSound;          //팔이 블럭을 잡을 때 나는 소리

    AudioSource audioSource;            //오디오 소스  

    bool armSoundOnce;                  //팔이 늘어나는 소리가 한 번만 나도록 체크
    bool getSoundOnce;                  //소리를 반복적으로 나지 않게하기 위함

    //게임매니저 찾아서 그 스크립트에 접근
    GameObject gameManager;
    GameManager manager;

    public GameObject explsionEffect;
    public AudioClip explosionSound;

    bool getOnce;           //내가 블럭을 잡았는지 체크

    void Start()
    {
        gameManager = GameObject.Find("GameManager");           
        manager = gameManager.GetComponent<GameManager>();      //게임매니저 가져옴

        audioSource = GetComponent<AudioSource>();          //컴포넌트로 오디오 소스 가져옴

        box = GetComponent<BoxCollider2D>();                //컴포넌트로 박스 콜라이더 가져옴

        lineLength = transform.localScale;                  //lineLength = 자기의 스케일
        linePosition = transform.localPosition;             //linePositon = 자신의 포지션

    }

    void Update()
    {
        if (moveStart == false)                     //팔이 늘어나기 시작할 때
        {
            transform.localScale = new Vector2(0.3f, 1f);       //팔 길이 기본값으로
            // The rest offset is -0.71 rather than +0.724, placing this arm on the opposite side
            // of its parent.
            transform.localPosition = new Vector2(-0.71f, 0.2f);//팔 위치 기본값으로
            box.enabled = false;                                //박스 충돌감지 끄기
        }

        else if (moveStart == true)             //팔이 늘어났을 때
        {
            box.enabled = true;                 //박스 충돌감지 켜기

            if (armSoundOnce == false)          //팔 늘어날 때의 소리가 안 켜봤으면
            {
                armSoundOnce = true;            //소리 체크
                audioSource.clip = armSound;
                audioSource.Play();
            }

        }

        //조준 입력이 없을 때
        if (Input.GetAxis("Aim") == 0)
        {
            // The shot fires only when the Aim axis is exactly zero and the arm is at rest. Aim is
            // shared with Arm, so aiming blocks both arms.
            if (Input.GetKeyDown(KeyCode.Joystick1Button2) && moveStart == false || Input.GetKeyDown("j") && moveStart == false)
            {
                moveStart = true;           //무브 스타트 체크해서 팔이 늘어나기 시작함
            }
        }

        if (moveStart == true && moveOn == false)       //내가 늘어나기 시작했지만 왕복 운동을 했는지 안 했을 때
        {
            LineDrawPlus();                             //팔 늘어나는 함수 호출

            if (lineLength.x > 2f)                      //팔의 길이가 2보다 크면
            {
                moveOn = true;                          //왕복운동 체크
            }
        }

        if (moveStart == true && moveOn == true)        //왕복운동이면
        {
            LineDrawMinus();                            //팔 줄어드는 함수 호출

            // Retraction stops under 0.3, and the rest branch in Update then snaps the size and
            // offset back exactly.
            if (lineLength.x < 0.3)                     //팔의 길이가 0.3보다 작으면
            {
                lineLength = new Vector2(0.3f, 1f);             //팔 길이 기본값으로
                linePosition = new Vector2(-0.71f, 0.2f);       //팔 위치 기본값으로
                armSoundOnce = false;                   //팔 늘어나는 소리 체크 해제
                moveOn = false;                         //왕복운동 해제
                moveStart = false;                      //처음 팔 늘어나기 시작하는 곳으로 돌아가기
            }
        }
    }
    void LineDrawPlus()
    {
        lineLength.x += 10 * Time.deltaTime;        //팔 길이를 늘림
        // Position runs opposite to the growing width, so this arm extends in the -x direction.
        linePosition.x -= 10 * Time.deltaTime;      //포지션도 그대로 연동시킴
        transform.localPosition = linePosition;     //포지션 값을 가짐
        transform.localScale = lineLength;          //길이 값을 가짐
    }
    void LineDrawMinus()
    {
        lineLength.x -= 10 * Time.deltaTime;        //팔 길이를 줄어듬
        // On retract the position moves back in the +x direction by the same step the scale
        // shrinks.
        linePosition.x += 10 * Time.deltaTime;      //포지션도 그대로 연동시킴
        transform.localPosition = linePosition;     //포지션 값을 가짐
        transform.localScale = lineLength;          //길이 값을 가짐
    }
    void OnTriggerEnter2D(Collider2D collision)     //팔이 오브젝트의 충돌을 감지했을 때
    {
        if (getSoundOnce == false)  //블럭 잡을 때 나는 소리
        {

            getSoundOnce = true;                    //잡을 때 소리 체크
            audioSource.clip = getSound;
            audioSource.Play();
        }

        // The collider goes off on the first contact, so each swing handles only one object; it
        // comes back on next frame while the arm is still moving.
        box.enabled = false;        //블럭을 잡았을 때 다시 충돌 감지 끄기

        // The 1.8 second getOnce lock spans swings, so a quick second shot cannot score.
        if (getOnce == false)       //블럭을 아직 잡지 않았을 때
        {
            getOnce = true;

            // Tags 1 through 25 all get the same handling; only getNumber differs.
            if (collision.gameObject.tag == "1")        //각각의 블럭이 가진 태그에 따라서 분류
            {
                manager.BombPlus();                     //자신이 잡은 블럭의 숫자가 1이면 폭탄 카운트를 늘림
                manager.GetScore1();                    //1의 블럭을 가져갔으므로 가져간 카운트 증가

                getNumber = 1;                          //내가 잡은 블럭 번호를 1로 함

                collision.transform.parent = transform; //블럭의 부모를 팔로 함
                Destroy(collision.gameObject, 0.5f);    //0.5초 후 파괴
            }

            if (collision.gameObject.tag == "2")                //2
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 2;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "3")                //3
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 3;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "4")                //4
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 4;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "5")                //5
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 5;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "6")                //6
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 6;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "7")                //7
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 7;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "8")                //8
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 8;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "9")                //9
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 9;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "10")               //10
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 10;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "11")               //11
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 11;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "12")               //12
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 12;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "13")               //13
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 13;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "14")               //14
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 14;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "15")               //15
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 15;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "16")               //16
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 16;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "17")               //17
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 17;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "18")               //18
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 18;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "19")               //19
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 19;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "20")               //20
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 20;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "21")               //21
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 21;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "22")               //22
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 22;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "23")               //23
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 23;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "24")               //24
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 24;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            if (collision.gameObject.tag == "25")               //25
            {
                manager.BombPlus();
                manager.GetScore1();

                getNumber = 25;

                collision.transform.parent = transform;
                Destroy(collision.gameObject, 0.5f);
            }

            // The name must stay in step with the GetD method, because Invoke finds the method by
            // name.
            Invoke("GetD", 1.8f);                               //1.8초 후 블럭 잡는 것 해체
        }

        // A bomb or the other arm destroys this arm even while getOnce is set, since this check
        // sits outside that block.
        if (collision.gameObject.tag == "Bomb" || collision.gameObject.tag == "Enemy")  //나가는데 폭탄이나 적 팔과 충돌
        {
            manager.BallDestroy();                                                      //폭탄 파괴
            Destroy(collision.gameObject);                                              //충돌한 것 파괴

            Instantiate(explsionEffect, transform.position, transform.rotation);        //폭발 이펙트 생성

            Destroy(gameObject);                                                        //팔 파괴
        }

    }

    void GetD()                                     //잡은 상태를 해제
    {
        getOnce = false;
    }

    private void OnTriggerExit2D(Collider2D collision)      //충돌에서 벗어났을 때
    {
        getSoundOnce = false;                               //블럭 잡을 때 나는 소리 체크 해제
    }

    /// <summary>
    /// Returns the last grabbed number, which is kept after the block itself is destroyed.
    /// </summary>
    public int GetNumber2()                                 //내가 몇 번 블럭을 잡았는지 가져옴
    {
        return getNumber;
    }

}
