/*
 * Loads the scene named by nextLevel when a mouse release or the end of the first touch lands on
 * buttonCollider. Each frame checks both kinds of input, casts a 3D physics ray from the main
 * camera through that screen point, and compares the collider it hits with buttonCollider.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Button_ChangeScene : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (buttonCollider != null)
        {
            if (Input.GetMouseButtonUp(0))
            {
                CheckForClick(Input.mousePosition);
            }

            if (Input.touchCount > 0)
            {
                if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    CheckForClick(Input.GetTouch(0).position);
                }
            }
        }
    }

    void CheckForClick(Vector2 inputPos)
    {
        Ray ray = Camera.main.ScreenPointToRay(inputPos);
        RaycastHit hit;

        // Only the nearest 3D collider within 1000 units is reported, so any other collider in
        // front of the button takes the click.
        if (Physics.Raycast(ray, out hit, 1000))
        {
            if (hit.collider == buttonCollider)
            {
                TransitionToNextScene();
            }
        }
    }

    public void TransitionToNextScene()
    {
        SceneManager.LoadScene(nextLevel);
    }

    public string nextLevel;
    public BoxCollider buttonCollider;
}
