/*
 * Shows the current level's jump count, GameManager.Level.JumpNumber, in a child text mesh. Update
 * adds up frame time and rewrites the label on each frame once more than 0.3 seconds have
 * accumulated.
 */
using UnityEngine;

public class JumpCounterController : MonoBehaviour
{
    private tk2dTextMesh jumpCountText;

    private float formatUpdateTime = 0.0f;

    private void Awake()
    {
        jumpCountText = GetComponentInChildren<tk2dTextMesh>();
    }

    private void FormatJumpCountText()
    {
        jumpCountText.text = string.Empty + GameManager.Level.JumpNumber;
        jumpCountText.Commit();
    }

    private void Start()
    {
    }

    private void Update()
    {
        formatUpdateTime += Time.deltaTime;
        if (formatUpdateTime > 0.3f)
        {
            FormatJumpCountText();
        }
    }
}
