/*
 * Holds the player body's ability values, filled by ApplyBodyAbility from the selected body type
 * and its level in GameManager.GameData and read by other scripts through small getters. BodyStart
 * must run before the values mean anything; until then type stays 0 and the runtime fields keep
 * their Inspector or declared values. For type 1, Update counts time and starts a coroutine that
 * makes the sprites translucent and turns the collider off for invisDuration every invisCooldown
 * seconds.
 */
using System.Collections;
using UnityEngine;

public class BodyManager : MonoBehaviour
{
    [Header("Base Settings")]
    public float baseMoveSpeed = 5f;
    public float baseFireRate = 1.0f;
    public float baseBulletSpeed = 8f;

    [Header("Runtime Ability Values")]
    public float moveSpeed = 1f;
    public float fireRate;
    public float bulletSpeed;      // 총알 속도
    public int bulletPenetration;      // 유탄 관통 횟수
    public float invisDuration;        // 무적 지속 시간
    public float invisCooldown;        // 무적 쿨타임
    public float freezeDuration;       // 빙결 지속 시간
    public float freezeRadius = 0f;    // 빙결 범위
    public bool hasChargeShot;     // 차지 샷 지급 여부
    public bool preventBombOnFrozenKill; // 빵꾸뚫기 Lv.4: 빙결 적 처치 시 폭탄 회복 차단
    public float doubleShotChance;     // 음매4 Lv.4: 연타 확률 (20%)

    public SpriteRenderer[] spriteRenderer;
    public CircleCollider2D circleCollider;
    private float timer;
    private bool isInvisible = false;
    private int type;
    private int lv;

    void Start() { }

    public void ApplyBodyAbility()
    {
        // BodyLevels is indexed by type, so it needs an entry for every selectable type, up to
        // index 4.
        type = GameManager.GameData.SelectedBodyType;
        lv = GameManager.GameData.BodyLevels[type];

        // 기본값 초기화
        moveSpeed = 1f;
        fireRate = baseFireRate;
        bulletSpeed = 10f;
        bulletPenetration = 1;
        invisDuration = 0f;
        invisCooldown = 0f;
        freezeDuration = 0f;
        freezeRadius = 0f;

        hasChargeShot = false;
        preventBombOnFrozenKill = false;
        doubleShotChance = 0f;

        // Types other than 1 to 4 keep the defaults set above.
        switch (type)
        {
            case 1: // 찌요코
                invisDuration = 2.0f; invisCooldown = 8.0f;
                moveSpeed = 1f;
                if (lv >= 2) invisDuration += 1f;
                // Example at level 3: duration 2 + 1 = 3 seconds, cooldown 8 × 0.8 = 6.4 seconds.
                if (lv >= 3) invisCooldown *= 0.8f;
                if (lv >= 4) moveSpeed = 1.5f;
                break;

            case 2: // 음매4
                // Level 1 gives 1.5 × baseFireRate, level 2 gives 1.8 ×, level 3 or higher 2 ×
                // plus the charge shot; levels below 1 leave fireRate unchanged.
                if (lv == 1) fireRate *= 1.5f;
                else if (lv == 2) fireRate *= 1.8f;
                else if (lv >= 3) { fireRate *= 2.0f; hasChargeShot = true; }
                if (lv >= 4) doubleShotChance = 0.20f;
                break;

            case 3: // 빵꾸뚫기
                bulletSpeed = 10f; // 유탄 속도 10
                if (lv == 1) bulletPenetration = 2;
                else if (lv == 2) bulletPenetration = 3;
                else if (lv == 3) bulletPenetration = 4;
                else if (lv >= 4) bulletPenetration = 9999;
                // Level 2 gives 10.2, level 3 gives 10.3 and level 4 gives 10.4.
                if (lv >= 2) bulletSpeed += (lv * 0.1f);
                break;

            case 4: // 설원의 전령
                freezeDuration = 1.5f;
                if (lv >= 2) freezeDuration = 2.0f;
                if (lv >= 3) freezeDuration = 3.0f;
                if (lv >= 4) preventBombOnFrozenKill = true; // 폭탄 번개 획득 차단
                break;
        }
    }

    public int BodyType() { return type; }
    public float BulletSpeed() { return bulletSpeed; }
    public int Level() { return lv; }

    void Update()
    {
        // timer grows even while invisible and is zeroed when a period starts, so cooldown is
        // measured from the start of each period; with 3 s duration and 6.4 s cooldown the body is
        // visible 3.4 s between periods.
        if (type == 1) // 찌요코 무적기
        {
            timer += Time.deltaTime;
            if (!isInvisible && timer >= invisCooldown)
            {
                StartCoroutine(ActivateInvisibility());
                timer = 0f;
            }
        }
    }

    /// <summary>
    /// Only the alpha channel changes, so each sprite keeps its color; alpha goes to 0.3 and the
    /// collider is off for invisDuration, then both are restored.
    /// </summary>
    IEnumerator ActivateInvisibility()
    {
        isInvisible = true;
        for (int i = 0; i < spriteRenderer.Length; i++)
        {
            Color c = spriteRenderer[i].color; c.a = 0.3f; spriteRenderer[i].color = c;
        }
        circleCollider.enabled = false;

        yield return new WaitForSeconds(invisDuration);

        for (int i = 0; i < spriteRenderer.Length; i++)
        {
            Color c = spriteRenderer[i].color; c.a = 1f; spriteRenderer[i].color = c;
        }
        circleCollider.enabled = true;
        isInvisible = false;
    }

    public void BodyStart() { ApplyBodyAbility(); }
    public float MoveMG() { return moveSpeed; }
}
