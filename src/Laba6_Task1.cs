/*
 * Sets up a two-ball collision. Three methods set preset masses without moving anything, so a
 * preset takes effect on the motion already under way or on the next launch. StartMovement checks
 * two speeds, puts both balls back at their recorded positions with zero velocity, and launches
 * them in opposite directions along this object's forward axis. GetMassFour instead sets equal
 * masses, offsets both balls and launches only the first. ReportCollision, called from the
 * collision reporter, shows both speed magnitudes; Start must run first to record positions and
 * Rigidbodies.
 */
using UnityEngine;
using TMPro;
public class Laba6_Task1 : MonoBehaviour
{
    // Вводимые данные
    [SerializeField] private TMP_InputField startSpeedOne;
    [SerializeField] private TMP_InputField startSpeedTwo;

    // Выводимые данные
    [SerializeField] private TextMeshProUGUI speedOneText;
    [SerializeField] private TextMeshProUGUI speedTwoText;

    [SerializeField] private GameObject BallOne;
    [SerializeField] private GameObject BallTwo;

    private float speedOne, speedTwo;      // переменные задачи
    private Vector3 startPositionOne, startPositionTwo;
    /// <summary>
    /// Fetched in Start; every other method assumes both balls carry a Rigidbody.
    /// </summary>
    private Rigidbody rb1, rb2;          // rigidbody тел
    private void Start()
    {

        startPositionOne = BallOne.transform.position;
        startPositionTwo = BallTwo.transform.position;

        rb1 = BallOne.GetComponent<Rigidbody>();
        rb2 = BallTwo.GetComponent<Rigidbody>();

    }

    public void GetMassOne()
    {
        // одинаковые массы
        rb1.mass = 10f;
        // Both masses are 10, so the ratio is 1:1.
        rb2.mass = rb1.mass;
    }

    public void GetMassTwo()
    {
        //второе тело в сто раз больше первого
        rb1.mass = 10f;
        // A ratio of 10 to 1000, so the second ball is a hundred times heavier.
        rb2.mass = 1000f;
    }


    public void GetMassThree()
    {
        //первое тело в 5 раз больше второго
        rb1.mass = 50f;
        // A ratio of 50 to 10, so the first ball is five times heavier.
        rb2.mass = 10f;
    }

    /// <summary>
    /// Reads only the first speed, which must be positive. From their recorded starts it shifts
    /// ball one 0.45 along +x and ball two 5 along −z, and leaves ball two at rest.
    /// </summary>
    public void GetMassFour()
    {
        // одинаковые массы 

        //проверка скорости первого тела
        if (!float.TryParse(startSpeedOne.text, out speedOne) || speedOne <= 0)
        {

            startSpeedOne.text =
                "Ошибка ввода скорости!";
            return;
        }
        rb1.mass = 10f;
        rb2.mass = rb1.mass;

        // Velocities are cleared before the balls are repositioned, so motion from a previous run
        // doesn't carry into the new one.
        rb1.linearVelocity = Vector3.zero;
        rb2.linearVelocity = Vector3.zero;

        rb1.angularVelocity = Vector3.zero;
        rb2.angularVelocity = Vector3.zero;

        BallOne.transform.position = new Vector3(startPositionOne.x + 0.45f, startPositionOne.y, startPositionOne.z);
        BallTwo.transform.position = new Vector3(startPositionTwo.x, startPositionTwo.y, startPositionTwo.z - 5.0f);

        // Применяем силу
        rb1.linearVelocity = transform.forward * speedOne;
    }

    /// <summary>
    /// The first speed must be positive and the second zero or more; on failure a message replaces
    /// the field's text and nothing moves.
    /// </summary>
    public void StartMovement()
    {
        // проверка скорости первого тела
        if (!float.TryParse(startSpeedOne.text, out speedOne) || speedOne <= 0)
        {

            startSpeedOne.text =
                "Ошибка ввода скорости!";
            return;
        }
        // проверка скорости второго тела
        if (!float.TryParse(startSpeedTwo.text, out speedTwo) || speedTwo < 0)
        {

            startSpeedTwo.text =
                "Ошибка ввода скорости!";
            return;
        }

        rb1.linearVelocity = Vector3.zero;
        rb2.linearVelocity = Vector3.zero;

        rb1.angularVelocity = Vector3.zero;
        rb2.angularVelocity = Vector3.zero;


        BallOne.transform.position = startPositionOne;
        BallTwo.transform.position = startPositionTwo;


        // Применяем силу
        rb1.linearVelocity = transform.forward * speedOne;
        // Ball two gets the direction opposite to ball one, so with speedTwo 0 it waits at rest.
        rb2.linearVelocity = -transform.forward * speedTwo;

    }

    /// <summary>
    /// Reads the velocities at the moment the collision callback runs; each new contact with a
    /// "Ball" object overwrites both texts.
    /// </summary>
    public void ReportCollision()
    {
        speedOneText.text = rb1.linearVelocity.magnitude.ToString("F2");
        speedTwoText.text = rb2.linearVelocity.magnitude.ToString("F2");
    }

}
