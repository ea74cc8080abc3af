/*
 * Swaps a sprite button to its pressed image when a press starts inside it, and back to the
 * original image on release.
 */
using UnityEngine;

public class buttonChange : MonoBehaviour
{
    public Sprite btnSelect;
    public Sprite btnOrignal;

    SpriteRenderer render;

    Vector2 touchPos;
    // Use this for initialization
    void Start()
    {
        render = transform.GetComponent<SpriteRenderer>();
    }

    // Update is called once per frame
    void Update()
    {


        if (Input.GetMouseButtonDown(0))
        {
            // Flipping y puts the press in top-left-origin screen space, which matches the rect
            // built in createRect.
            touchPos = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);


            if (createRect().Contains(touchPos))
            {
                render.sprite = btnSelect;

            }
        }

        if (Input.GetMouseButtonUp(0))
        {
            // touchPos is only set on press, so the release is tested at the point where the press
            // began, not where the pointer ends up.
            if (createRect().Contains(touchPos))
            {
                render.sprite = btnOrignal;

            }
        }



    }
    Rect createRect()
    {
        // The rect is centred on the object's screen position and sized from the current sprite
        // through Utils.
        return new Rect(Camera.main.WorldToScreenPoint(transform.position).x -
                        Utils.getX(render.sprite.rect.width) / 2,
                        Screen.height - Camera.main.WorldToScreenPoint(transform.position).y -
                        Utils.getY(render.sprite.rect.height) / 2,
                        Utils.getX(render.sprite.rect.width), Utils.getY(render.sprite.rect.height));

    }

}
