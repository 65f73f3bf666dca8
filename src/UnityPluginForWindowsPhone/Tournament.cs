/*
 * Holds one bracket: seven MatchTour slots (four quarterfinals, two semifinals and a final), plus
 * the participant array, money, name, ids and the ischungket flag. The constructor leaves every
 * match slot null and tableid at 0. It sets name to "tour" whatever the input.
 */
namespace UnityPluginForWindowsPhone
{
    public class Tournament
    {
        public MatchTour quarterfinal01;

        public MatchTour quarterfinal02;

        public MatchTour quarterfinal03;

        public MatchTour quarterfinal04;

        public MatchTour semifinal01;

        public MatchTour semifinal02;

        public MatchTour finalmatch;

        private Player[] arrPlayer;

        private long money;

        public string name;

        public int idtournament;

        public int tableid;

        public bool ischungket = false;
        public Tournament(Player[] arrPlayer, int tournamentid, long money, bool ischungket)
        {
            // The caller's array is stored by reference, not copied. getArrPlayer returns that
            // same array, so changes made through either side are visible to both.
            this.arrPlayer = arrPlayer;
            this.idtournament = tournamentid;
            this.money = money;
            this.name = "tour";
            this.ischungket = ischungket;
        }


        public Player[] getArrPlayer()
        {
            return this.arrPlayer;
        }

        public void setArrPlayer(Player[] arrPlayer)
        {
            this.arrPlayer = arrPlayer;
        }

        public long getMoney()
        {
            return this.money;
        }

        public void setMoney(long money)
        {
            this.money = money;
        }
    }
}
