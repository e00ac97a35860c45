using UnityEngine;

public class BGM : MonoBehaviour
{
    public AudioClip[] bgm;
    AudioSource audioSource;

    // Start is called before the first frame update
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        // With two clips the result is 0 or 1; with more clips, any index of 1 or higher plays
        // that clip.
        int bg = Random.Range(0, bgm.Length); //입력한 값 사이의 정수를 반환해주는 함수이다. 최솟값은 포함되고 최댓값은 포함되지 않는다.
        // An empty bgm array gives 0 here, and bgm[0] then throws.
        if (bg == 0)
        {
             audioSource.clip = bgm[0];
             audioSource.Play();
        }
        if (bg >= 1)
        {
             audioSource.clip = bgm[bg];
             audioSource.Play();
        }
    }

    // Update is called once per frame
    void Update()
    {
    
    }
}
