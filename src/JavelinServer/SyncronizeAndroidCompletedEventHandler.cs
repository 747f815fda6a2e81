using System.CodeDom.Compiler;

namespace SovietChallengeJavelin1980.JavelinServer {

    [GeneratedCodeAttribute("System.Web.Services", "4.0.30319.17929")]
    public delegate void SyncronizeAndroidCompletedEventHandler(object sender, SyncronizeAndroidCompletedEventArgs e);
}
