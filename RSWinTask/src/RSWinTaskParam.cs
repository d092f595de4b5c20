/*
 * Carries the connection and message that a task control call such as Start or Kill acts on, plus
 * a kill user id that can be attached after construction.
 */
using System;
using TaldeDor;
using RSWinConnection;
namespace RSWinTask
{
    public class RSWinTaskParam
    {
        /// <summary>
        /// Stays null until setUserKillID is called, because the constructor does not set it.
        /// </summary>
        private String kill_user_id;
        private RSWinConnection.RSConnection conn;
        private TaldeDor.RSMessage msg;

        public RSWinTaskParam(RSWinConnection.RSConnection conn,
            TaldeDor.RSMessage msg)
        {
            this.conn = conn;
            this.msg = msg;
        }

        public RSWinConnection.RSConnection getConnection()
        {
            return conn;
        }


        public TaldeDor.RSMessage getMessage()
        {
            return msg;
        }

        public String getUserKillID()
        {
            return kill_user_id;
        }
        public void setUserKillID(String user_id)
        {
            this.kill_user_id = user_id;
        }
    }
}
