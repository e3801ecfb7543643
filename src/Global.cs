/*
 * Holds static, process-wide save settings: the async save device plus file and container names.
 */
using System;
using EasyStorage;

namespace IronCore4Player
{
    public class Global
    {
        public static IAsyncSaveDevice SaveDevice;

        public static String fileName_scoreSaves = "IC4_scoreSaves";

        public static String containerName = "IC4_Save";

        public Global()
        {

        }
    }
}
