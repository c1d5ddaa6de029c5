using UnityEngine;

public class TankScript : EnemyCollisionScript
{
    public int unlockLevel = 7;

    public int cashGained = 650;

    private int[] TANK_HEALTH_UPGRADE = new int[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 500, 500, 200, 500, 500, 500, 500, 500, 500, 500, 510, 520, 530, 540, 550, 550, 550, 550, 550, 550, 550 };

    public override void setEnemyStats()
    {
        EnemyBO component = base.GetComponent<EnemyBO>();
        int cURRENTLEVEL = Constant.CURRENT_LEVEL;
        component.setEnemyMaxHealth(this.TANK_HEALTH_UPGRADE[cURRENTLEVEL]);
        component.setEnemyCurrentHealth(this.TANK_HEALTH_UPGRADE[cURRENTLEVEL]);
        base.GetComponent<CarMoveAnimationHandler>().StartMoveAnimation();
    }
}
