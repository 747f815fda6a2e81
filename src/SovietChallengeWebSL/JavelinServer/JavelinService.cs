namespace SovietChallengeWebSL.JavelinServer {
    using System;
    
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.elvivia.com", ConfigurationName="JavelinServer.JavelinServiceSoap")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface JavelinServiceSoap {
        
        // CODEGEN: Generating message contract since the operation Syncronize is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.elvivia.com/Syncronize", ReplyAction="*")]
        System.IAsyncResult BeginSyncronize(SyncronizeRequest request, System.AsyncCallback callback, object asyncState);
        
        SyncronizeResponse EndSyncronize(System.IAsyncResult result);
    }

    [System.ServiceModel.ServiceContractAttribute(Namespace="http://www.elvivia.com", ConfigurationName="JavelinServer.JavelinServiceSoap12")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface JavelinServiceSoap12 {
        
        // CODEGEN: Generating message contract since the operation Syncronize is neither RPC nor document wrapped.
        [System.ServiceModel.OperationContractAttribute(AsyncPattern=true, Action="http://www.elvivia.com/JavelinServiceSoap12/SyncronizeRequest", ReplyAction="http://www.elvivia.com/JavelinServiceSoap12/SyncronizeResponse")]
        System.IAsyncResult BeginSyncronize(SyncronizeRequest request, System.AsyncCallback callback, object asyncState);
        
        SyncronizeResponse EndSyncronize(System.IAsyncResult result);
    }
}
