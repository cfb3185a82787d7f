/*
 * Keeps two pet players in slots 0 and 1 and reaches them through outside IDs 2 and 3, so most
 * lookups subtract 2 and ignore anything outside that pair. The chow meter rises through AddChow,
 * is capped at 7, and is spent only by UseChow when enough is stored.
 */
namespace IxdaRo.pet
{
    public class PetPlayerMgr
    {
        public PetPlayer[] petPlayer;

        public PetPlayerMgr() 
        {
            // Fixed at two slots; Update and the ID checks below all assume this count.
            petPlayer = new PetPlayer[2];
            for (int i = 0; i < petPlayer.Length; i++)
            {
                petPlayer[i] = new PetPlayer(i);
            }
        }

        public void Update()
        {
            for (int i = 0; i < 2; i++)
            {
                petPlayer[i].Update();
            }
        }

        /// <summary>
        /// Maps ID 2 to slot 0 and ID 3 to slot 1; every other value reports not owned.
        /// </summary>
        internal bool GetOwned(int p)
        {
            if (p == 2)
            { 
                return petPlayer[0].IsActive();
            }
            else if (p == 3)
            {
                return petPlayer[1].IsActive();
            }
            return false;
        }

        public void Reset()
        {
            for (int i = 0; i < petPlayer.Length; i++)
            {
                petPlayer[i].Reset();
            }
        }

        /// <summary>
        /// Any ID other than 3, including out-of-range ones, falls back to slot 0.
        /// </summary>
        internal PetPlayer GetPlayer(int p)
        {
            if (p == 3)
                return petPlayer[1];
            return petPlayer[0];
        }

        internal void AddChow(int ID)
        {
            // Shifts the outside ID onto the array index, so 2 becomes 0 and 3 becomes 1.
            ID -= 2;
            if (ID >= 0 && ID < 2)
            {
                petPlayer[ID].chow += 0.3f;
                // Example: starting at 6.9, one call gives 7.2, which is clamped back to 7.
                if (petPlayer[ID].chow > 7)
                    petPlayer[ID].chow = 7;
            }
        }

        internal int GetPuke(int ID)
        {
            ID -= 2;
            if (ID >= 0 && ID < 2)
            {
                return petPlayer[ID].pukeType;
            }
            return 0;
        }

        internal bool UseChow(int ID, float p)
        {
            ID -= 2;
            // A pet with too little chow is left unchanged and the call returns false, so callers
            // can test and spend in one step.
            if (ID >= 0 && ID < 2 && petPlayer[ID].chow >= p)
            {
                petPlayer[ID].chow -= p;
                return true;
            }
            return false;
        }

        internal float GetChow(int ID)
        {
            ID -= 2;
            if (ID >= 0 && ID < 2)
            {
                return petPlayer[ID].chow;
            }
            return 0;
        }
    }
}
