namespace IxdaRo
{
    namespace menu
    {
        namespace levels
        {
            // Who plays the dish challenge (DishChallenge.ItemNameFromDishChallenge, the leaderboard's character)
            public enum DishChallengeCharacter
            {
                Prisoner = 0,
                /// <summary>
                /// Values are passed as ints to ItemNameFromDishChallenge; keep them fixed.
                /// </summary>
                Dishwasher = 1
            }
        }
    }
}
