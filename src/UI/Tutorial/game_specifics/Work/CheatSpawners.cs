/*
 * On step start, Cheat calls EnemyWaitingToSpawn and Uncheat calls EnemySpawned on the spawner,
 * while None does nothing.
 */
using Enemies;

namespace UI.Tutorial.game_specifics.Work
{
    public class CheatSpawners : WorkStep
    {
        public enum CheatType
        {
            None,
            Cheat,
            Uncheat
        }

        public CheatType How;

        public override void WorkStepIn()
		{
            if (How == CheatType.Cheat) 
            {
				YAMGEnemiesSpawn.Instance.EnemyWaitingToSpawn();
            }

            if (How == CheatType.Uncheat)
            {
				YAMGEnemiesSpawn.Instance.EnemySpawned();
            }
        }
    }
}
