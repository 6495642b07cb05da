/*
 * On step start, asks the spawner to resume when StartSpawns is set and to stop otherwise.
 */
using Enemies;

namespace UI.Tutorial.game_specifics.Work
{
    public class StartOrStopSpawners : WorkStep
    {
        public bool StartSpawns;

        public override void WorkStepIn()
		{
    	    if(StartSpawns)
            {
				YAMGEnemiesSpawn.Instance.RequestSpawnResume();
            }
            else
            {
				YAMGEnemiesSpawn.Instance.RequestSpawnStop();
    	    }
        }
    }
}
