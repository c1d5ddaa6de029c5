/*
 * Holds one upgrade's state in private int fields, each with a getter and setter: current and
 * maximum level, the price of the next purchase, and default and current values. The upgrade
 * screen loads it from PreferenceManager, changes the level and price, then hands it back to be
 * stored.
 */
using UnityEngine;
public class UpgradeItemsBO
{
    private int deafultCoins;
    /// <summary>
    /// Price checked against the coin balance before a purchase. The upgrade screen overwrites it
    /// with the next level's price after each buy.
    /// </summary>
    private int requiredCoins;
    /// <summary>
    /// The setter does not keep currentLevel at or below maxLevel; the purchase handlers compare
    /// the two before raising the level.
    /// </summary>
    private int currentLevel;
    private int maxLevel;
    private int defaultLevel;
    private int valueToUpdate;
    private int defaultValue;
    private int currentValue;

    void OnEnable()
    {
    }


    public int getValueToUpdate()
    {
        return this.valueToUpdate;
    }

    public void setValueToUpdate(int value)
    {
        this.valueToUpdate = value;
    }
    public int getCurrentValue()
    {
        return this.currentValue;
    }

    public void setCurrentValue(int value)
    {
        this.currentValue = value;
    }

    public int getDefaultValue()
    {
        return this.defaultValue;
    }

    public void setDefaultValue(int value)
    {
        this.defaultValue = value;
    }

    public int getDefaultCoins()
    {
        return this.deafultCoins;
    }

    public void setDefaultCoins(int coins)
    {
        this.deafultCoins = coins;
    }

    public int getRequiredCoins()
    {
        return this.requiredCoins;
    }

    public void setRequiredCoins(int coins)
    {
        this.requiredCoins = coins;
    }

    public int getCurrentLevel()
    {
        return this.currentLevel;
    }

    public void setCurrentLevel(int level)
    {
        this.currentLevel = level;
    }

    public int getMaxLevel()
    {
        return this.maxLevel;
    }

    public void setMaxLevel(int level)
    {
        this.maxLevel = level;
    }

    public int getDefaultLevel()
    {
        return this.defaultLevel;
    }

    public void setDefaultLevel(int level)
    {
        this.defaultLevel = level;
    }
}
