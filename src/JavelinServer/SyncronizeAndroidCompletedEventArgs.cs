/*
 * Completion arguments for the Android sync call, carrying only the error, cancellation flag and
 * user state.
 */
using System;
using System.ComponentModel;

namespace SovietChallengeJavelin1980.JavelinServer {

    public class SyncronizeAndroidCompletedEventArgs : AsyncCompletedEventArgs {

        public SyncronizeAndroidCompletedEventArgs(Exception error, bool cancelled, object userState)
            : base(error, cancelled, userState) {
        }
    }
}
