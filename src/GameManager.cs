using UnityEngine;

/// <summary>
/// Keeps the bombs and the grabbed blocks that the four arms report, and the body that a selection
/// screen chose for BodyManager.
/// </summary>
public class GameManager : MonoBehaviour
{
    public int bombCount;           //가지고 있는 폭탄 개수
    public int score1;              //팔이 가져간 블럭 개수

    /// <summary>
    /// Set by the selection screen before a stage starts; the body types 1 to 4 index BodyLevels.
    /// </summary>
    public static class GameData
    {
        public static int SelectedBodyType;                 //선택한 캐릭터 종류
        public static int[] BodyLevels = new int[5];        //캐릭터 종류별 레벨
    }

    public void BombPlus()          //블럭을 잡으면 폭탄 하나 추가
    {
        bombCount++;
    }

    public void GetScore1()         //블럭을 잡으면 가져간 카운트 증가
    {
        score1++;
    }

    public void BallDestroy()       //팔이 폭탄에 닿으면 그 폭탄이 없어짐
    {
        bombCount--;
    }
}
