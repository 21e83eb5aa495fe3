using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Speed rises by addedValue per frame until it passes 1000, then falls by the same step to 0, and
/// only then lets the arrow read the result.
/// </summary>
public class Spinner : MonoBehaviour
{
    public SpinnerArrow arrow;
    public bool rotate = false;
    public GameObject btnSpin, btnSkip, activeScore;
    int randomValue;
    float[] speeds = new float[] { 5, 6, 7, 8, 9, 10, 11 };
    public float speed = 10;
    public float addedValue = 10;
    bool increas = true;
    // Start is called before the first frame update
    void Start()
    {
        // The int overload excludes the length, so any of the steps can be picked; the random step
        // changes where the wheel stops.
        randomValue = Random.Range(0, speeds.Length);
        addedValue = speeds[randomValue];
    }


    public void Spin()
    {
        rotate = true;
        btnSpin.SetActive(false);
        btnSkip.SetActive(false);
        activeScore.SetActive(true);
    }
    // Update is called once per frame
    void Update()
    {
        if (rotate)
        {
            transform.Rotate(Vector3.back * speed * Time.deltaTime);

            // Example: starting at 10 with step 10, about 100 frames up and 100 down.
            if (speed <= 1000 && increas)
            {
                speed += addedValue;
            }
            else
            {
                increas = false;
            }
            if (speed > 0 && !increas)
            {
                speed -= addedValue;

                // Clamped to 0 so rotation stops and DetectCollision fires a single time.
                if (speed <= 0)
                {
                    speed = 0;
                    rotate = false;
                    arrow.DetectCollision();
                }
            }
        }
    }
}
