/*
 * Holds one year's census counts, where each category is split into male, female and other-sex
 * counts, plus a flag marking whether the year came from data.
 */
namespace Demography
{
    public class AnimalTypes
    {
        public double male, female, sexOther;
        /// <summary>
        /// Recomputed on each read from the three fields, so it always reflects their current
        /// values.
        /// </summary>
        public double Total { get { return male + female + sexOther; } }
    }
    public class ACensus
    {
        public bool IsData;     //if not from data, but from iterative project, don't write captivity status to output
        public int Year;
        public AnimalTypes Alive, Died, Births, Entered, Left, Wildcaught, CaptiveBorn, BirthTypeUnk, LTF;

        public ACensus()
        {
            // A new census counts as projected output until a caller sets IsData.
            IsData = false;
            Alive = new AnimalTypes();
            Births = new AnimalTypes();
            BirthTypeUnk = new AnimalTypes();
            CaptiveBorn = new AnimalTypes();
            Died = new AnimalTypes();
            Entered = new AnimalTypes();
            Left = new AnimalTypes();
            Wildcaught = new AnimalTypes();
            LTF = new AnimalTypes();
        }
    }
}
