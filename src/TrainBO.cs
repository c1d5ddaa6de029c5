/*
 * Holds a train's maximum and current health as plain integers with getters and setters; nothing
 * clamps the two values or links them.
 */
using UnityEngine;

public class TrainBO : MonoBehaviour
{
    private int trainHealth;

    private int trainCurrHealth;

    public int getTrainCurrHealth()
    {
        return this.trainCurrHealth;
    }

    public int getTrainHealth()
    {
        return this.trainHealth;
    }

    public void setTrainCurrHealth(int currH)
    {
        this.trainCurrHealth = currH;
    }

    public void setTrainHealth(int health)
    {
        this.trainHealth = health;
    }
}
