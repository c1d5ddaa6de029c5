using UnityEngine;

public class TrainHooperBusScript : EnemyCollisionScript
{
    public int unlockLevel = 15;

    public int cashGained = 650;

    public override void setEnemyStats()
    {
        EnemyBO component = base.GetComponent<EnemyBO>();
        component.setEnemyMaxHealth(100);
        component.setEnemyCurrentHealth(100);
        base.GetComponent<MoveAnimationHandler>().StartMoveAnimation();
    }
}
