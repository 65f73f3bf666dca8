/*
 * Tracks one table: its player list, wager money, ids, mode flags and outcome fields.
 */
using System.Collections.Generic;

namespace UnityPluginForWindowsPhone
{
    public class Table
    {
        public List<Player> Listlayer;

        public Player you;

        public Player sale;

        public long money;

        public int tableId;

        public int tourid;

        public bool simple;

        public Player playerwin;

        public int iwin;

        public bool isGameOver;

        public bool tattay;

        public int iWinp1;

        public int iwintattay1;
        public int iwintattay2;
        /// <summary>
        /// Defaults are an empty player list, money 0, tourid 0, simple mode, iwin -1, isGameOver
        /// false and tattay off with both counters 0. tableId, iWinp1 and the Player references
        /// you, sale and playerwin stay at 0 or null until the caller sets them.
        /// </summary>
        public Table()
        {
            this.tattay = false;
            this.iwintattay1 = (this.iwintattay2 = 0);
            this.Listlayer = new List<Player>();
            this.money = 0L;
            this.tourid = 0;
            this.simple = true;
            this.iwin = -1;
            this.isGameOver = false;
        }
    }
}
