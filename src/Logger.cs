/*
 * Log accepts a message and discards it; calls have no effect.
 */
namespace App.Choices {
    public static class Logger {
        public static void Log(string str) {
        }
    }
}
