/*
 * Carries the run's counters and state flags to the challenge checkers. Per-frame deltas are
 * folded into running sums with Add, and EmptyCheckerData gives the starting value.
 */
namespace ChallengeCheckers
{
    // One frame of run data (deltas and state) or a sum of frames.
    public struct CheckerData
    {
        /// <summary>
        /// Counters: these are what Add sums.
        /// </summary>
        public float score;
        public float distance;
        public int collectSouls;
        public int collectPickUps;
        public int gatherShards;
        public int spendSouls;
        public int gems;
        public int jumps;
        public int slides;
        public float spendTime;
        public int soulWhileDead;
        public int tutorTask1;
        public int tutorTask2;
        public int tutorTask3;

        /// <summary>
        /// Frame state: Add leaves these flags and indices as this instance has them.
        /// </summary>
        public bool isSlide;
        public bool isTurn;
        public bool isJump;
        public bool isRun;
        public bool isMagnet;
        public bool isShild;
        public bool isRunNoLimit;
        public bool isMonsterBehinde;
        public bool isDead;
        public int animalForm;
        public int characterType;
        public int location;
        public int runningSide;

        public static CheckerData EmptyCheckerData
        {
            get
            {
                CheckerData d = new CheckerData();
                // -1 marks these index fields as unset, because a default struct holds 0, which is
                // a valid character index.
                d.animalForm = d.characterType = d.location = -1;
                return d;
            }
        }

        // Sums the counters; tutorTask* and animalForm are copied by the controller itself.
        public void Add(ref CheckerData other)
        {
            // Only the counters are added; isRun, location, runningSide and the other state fields
            // keep this instance's values.
            score += other.score;
            distance += other.distance;
            collectSouls += other.collectSouls;
            collectPickUps += other.collectPickUps;
            gatherShards += other.gatherShards;
            spendSouls += other.spendSouls;
            gems += other.gems;
            jumps += other.jumps;
            slides += other.slides;
            spendTime += other.spendTime;
            soulWhileDead += other.soulWhileDead;
        }
    }
}
