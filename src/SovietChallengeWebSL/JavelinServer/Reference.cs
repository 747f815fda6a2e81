namespace SovietChallengeWebSL.JavelinServer {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="JavelinRequest", Namespace="http://www.elvivia.com")]
    public class JavelinRequest : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string phone_guidField;
        
        private string tokenField;
        
        private System.Collections.ObjectModel.ObservableCollection<SovietChallengeWebSL.JavelinServer.AthleteInsert> athletesField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string phone_guid {
            get {
                return this.phone_guidField;
            }
            set {
                if ((object.ReferenceEquals(this.phone_guidField, value) != true)) {
                    this.phone_guidField = value;
                    this.RaisePropertyChanged("phone_guid");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string token {
            get {
                return this.tokenField;
            }
            set {
                if ((object.ReferenceEquals(this.tokenField, value) != true)) {
                    this.tokenField = value;
                    this.RaisePropertyChanged("token");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public System.Collections.ObjectModel.ObservableCollection<SovietChallengeWebSL.JavelinServer.AthleteInsert> athletes {
            get {
                return this.athletesField;
            }
            set {
                if ((object.ReferenceEquals(this.athletesField, value) != true)) {
                    this.athletesField = value;
                    this.RaisePropertyChanged("athletes");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler inlineEvent = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler eventPriorToChange;
                do {
                    eventPriorToChange = inlineEvent;
                    System.ComponentModel.PropertyChangedEventHandler newEvent = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(eventPriorToChange, value)));
                    inlineEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newEvent, eventPriorToChange);
                }
                    while ((inlineEvent != eventPriorToChange));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler inlineEvent = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler eventPriorToChange;
                do {
                    eventPriorToChange = inlineEvent;
                    System.ComponentModel.PropertyChangedEventHandler newEvent = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(eventPriorToChange, value)));
                    inlineEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newEvent, eventPriorToChange);
                }
                    while ((inlineEvent != eventPriorToChange));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AthleteInsert", Namespace="http://www.elvivia.com")]
    public class AthleteInsert : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string athlete_guidField;
        
        private string nameField;
        
        private long first_placesField;
        
        private long second_placesField;
        
        private long third_placesField;
        
        private long competitionsField;
        
        private double sb_resultField;
        
        private System.DateTime sb_timeField;
        
        private double pb_resultField;
        
        private System.DateTime pb_timeField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string athlete_guid {
            get {
                return this.athlete_guidField;
            }
            set {
                if ((object.ReferenceEquals(this.athlete_guidField, value) != true)) {
                    this.athlete_guidField = value;
                    this.RaisePropertyChanged("athlete_guid");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public long first_places {
            get {
                return this.first_placesField;
            }
            set {
                if ((this.first_placesField.Equals(value) != true)) {
                    this.first_placesField = value;
                    this.RaisePropertyChanged("first_places");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public long second_places {
            get {
                return this.second_placesField;
            }
            set {
                if ((this.second_placesField.Equals(value) != true)) {
                    this.second_placesField = value;
                    this.RaisePropertyChanged("second_places");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public long third_places {
            get {
                return this.third_placesField;
            }
            set {
                if ((this.third_placesField.Equals(value) != true)) {
                    this.third_placesField = value;
                    this.RaisePropertyChanged("third_places");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public long competitions {
            get {
                return this.competitionsField;
            }
            set {
                if ((this.competitionsField.Equals(value) != true)) {
                    this.competitionsField = value;
                    this.RaisePropertyChanged("competitions");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public double sb_result {
            get {
                return this.sb_resultField;
            }
            set {
                if ((this.sb_resultField.Equals(value) != true)) {
                    this.sb_resultField = value;
                    this.RaisePropertyChanged("sb_result");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public System.DateTime sb_time {
            get {
                return this.sb_timeField;
            }
            set {
                if ((this.sb_timeField.Equals(value) != true)) {
                    this.sb_timeField = value;
                    this.RaisePropertyChanged("sb_time");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public double pb_result {
            get {
                return this.pb_resultField;
            }
            set {
                if ((this.pb_resultField.Equals(value) != true)) {
                    this.pb_resultField = value;
                    this.RaisePropertyChanged("pb_result");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public System.DateTime pb_time {
            get {
                return this.pb_timeField;
            }
            set {
                if ((this.pb_timeField.Equals(value) != true)) {
                    this.pb_timeField = value;
                    this.RaisePropertyChanged("pb_time");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler inlineEvent = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler eventPriorToChange;
                do {
                    eventPriorToChange = inlineEvent;
                    System.ComponentModel.PropertyChangedEventHandler newEvent = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(eventPriorToChange, value)));
                    inlineEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newEvent, eventPriorToChange);
                }
                    while ((inlineEvent != eventPriorToChange));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler inlineEvent = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler eventPriorToChange;
                do {
                    eventPriorToChange = inlineEvent;
                    System.ComponentModel.PropertyChangedEventHandler newEvent = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(eventPriorToChange, value)));
                    inlineEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newEvent, eventPriorToChange);
                }
                    while ((inlineEvent != eventPriorToChange));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="JavelinResponse", Namespace="http://www.elvivia.com")]
    public class JavelinResponse : object, System.ComponentModel.INotifyPropertyChanged {
        
        private double wr_resultField;
        
        private System.DateTime wr_timeField;
        
        private System.Collections.ObjectModel.ObservableCollection<SovietChallengeWebSL.JavelinServer.AthleteStatus> athletesField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public double wr_result {
            get {
                return this.wr_resultField;
            }
            set {
                if ((this.wr_resultField.Equals(value) != true)) {
                    this.wr_resultField = value;
                    this.RaisePropertyChanged("wr_result");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true)]
        public System.DateTime wr_time {
            get {
                return this.wr_timeField;
            }
            set {
                if ((this.wr_timeField.Equals(value) != true)) {
                    this.wr_timeField = value;
                    this.RaisePropertyChanged("wr_time");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public System.Collections.ObjectModel.ObservableCollection<SovietChallengeWebSL.JavelinServer.AthleteStatus> athletes {
            get {
                return this.athletesField;
            }
            set {
                if ((object.ReferenceEquals(this.athletesField, value) != true)) {
                    this.athletesField = value;
                    this.RaisePropertyChanged("athletes");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler inlineEvent = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler eventPriorToChange;
                do {
                    eventPriorToChange = inlineEvent;
                    System.ComponentModel.PropertyChangedEventHandler newEvent = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(eventPriorToChange, value)));
                    inlineEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newEvent, eventPriorToChange);
                }
                    while ((inlineEvent != eventPriorToChange));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler inlineEvent = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler eventPriorToChange;
                do {
                    eventPriorToChange = inlineEvent;
                    System.ComponentModel.PropertyChangedEventHandler newEvent = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(eventPriorToChange, value)));
                    inlineEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newEvent, eventPriorToChange);
                }
                    while ((inlineEvent != eventPriorToChange));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AthleteStatus", Namespace="http://www.elvivia.com")]
    public class AthleteStatus : object, System.ComponentModel.INotifyPropertyChanged {
        
        private string athlete_guidField;
        
        private string nameField;
        
        private long first_places_posField;
        
        private long first_places_countField;
        
        private long second_places_posField;
        
        private long second_places_countField;
        
        private long third_places_posField;
        
        private long third_places_countField;
        
        private long competitions_posField;
        
        private long competitions_countField;
        
        private long pb_posField;
        
        private long pb_countField;
        
        private long sb_posField;
        
        private long sb_countField;
        
        private System.ComponentModel.PropertyChangedEventHandler PropertyChangedEvent;
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string athlete_guid {
            get {
                return this.athlete_guidField;
            }
            set {
                if ((object.ReferenceEquals(this.athlete_guidField, value) != true)) {
                    this.athlete_guidField = value;
                    this.RaisePropertyChanged("athlete_guid");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false)]
        public string name {
            get {
                return this.nameField;
            }
            set {
                if ((object.ReferenceEquals(this.nameField, value) != true)) {
                    this.nameField = value;
                    this.RaisePropertyChanged("name");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=2)]
        public long first_places_pos {
            get {
                return this.first_places_posField;
            }
            set {
                if ((this.first_places_posField.Equals(value) != true)) {
                    this.first_places_posField = value;
                    this.RaisePropertyChanged("first_places_pos");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=3)]
        public long first_places_count {
            get {
                return this.first_places_countField;
            }
            set {
                if ((this.first_places_countField.Equals(value) != true)) {
                    this.first_places_countField = value;
                    this.RaisePropertyChanged("first_places_count");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=4)]
        public long second_places_pos {
            get {
                return this.second_places_posField;
            }
            set {
                if ((this.second_places_posField.Equals(value) != true)) {
                    this.second_places_posField = value;
                    this.RaisePropertyChanged("second_places_pos");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=5)]
        public long second_places_count {
            get {
                return this.second_places_countField;
            }
            set {
                if ((this.second_places_countField.Equals(value) != true)) {
                    this.second_places_countField = value;
                    this.RaisePropertyChanged("second_places_count");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=6)]
        public long third_places_pos {
            get {
                return this.third_places_posField;
            }
            set {
                if ((this.third_places_posField.Equals(value) != true)) {
                    this.third_places_posField = value;
                    this.RaisePropertyChanged("third_places_pos");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=7)]
        public long third_places_count {
            get {
                return this.third_places_countField;
            }
            set {
                if ((this.third_places_countField.Equals(value) != true)) {
                    this.third_places_countField = value;
                    this.RaisePropertyChanged("third_places_count");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=8)]
        public long competitions_pos {
            get {
                return this.competitions_posField;
            }
            set {
                if ((this.competitions_posField.Equals(value) != true)) {
                    this.competitions_posField = value;
                    this.RaisePropertyChanged("competitions_pos");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=9)]
        public long competitions_count {
            get {
                return this.competitions_countField;
            }
            set {
                if ((this.competitions_countField.Equals(value) != true)) {
                    this.competitions_countField = value;
                    this.RaisePropertyChanged("competitions_count");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=10)]
        public long pb_pos {
            get {
                return this.pb_posField;
            }
            set {
                if ((this.pb_posField.Equals(value) != true)) {
                    this.pb_posField = value;
                    this.RaisePropertyChanged("pb_pos");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=11)]
        public long pb_count {
            get {
                return this.pb_countField;
            }
            set {
                if ((this.pb_countField.Equals(value) != true)) {
                    this.pb_countField = value;
                    this.RaisePropertyChanged("pb_count");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=12)]
        public long sb_pos {
            get {
                return this.sb_posField;
            }
            set {
                if ((this.sb_posField.Equals(value) != true)) {
                    this.sb_posField = value;
                    this.RaisePropertyChanged("sb_pos");
                }
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute(IsRequired=true, Order=13)]
        public long sb_count {
            get {
                return this.sb_countField;
            }
            set {
                if ((this.sb_countField.Equals(value) != true)) {
                    this.sb_countField = value;
                    this.RaisePropertyChanged("sb_count");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged {
            add {
                System.ComponentModel.PropertyChangedEventHandler inlineEvent = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler eventPriorToChange;
                do {
                    eventPriorToChange = inlineEvent;
                    System.ComponentModel.PropertyChangedEventHandler newEvent = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Combine(eventPriorToChange, value)));
                    inlineEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newEvent, eventPriorToChange);
                }
                    while ((inlineEvent != eventPriorToChange));
            }
            remove {
                System.ComponentModel.PropertyChangedEventHandler inlineEvent = this.PropertyChangedEvent;
                System.ComponentModel.PropertyChangedEventHandler eventPriorToChange;
                do {
                    eventPriorToChange = inlineEvent;
                    System.ComponentModel.PropertyChangedEventHandler newEvent = ((System.ComponentModel.PropertyChangedEventHandler)(System.Delegate.Remove(eventPriorToChange, value)));
                    inlineEvent = System.Threading.Interlocked.CompareExchange(ref this.PropertyChangedEvent, newEvent, eventPriorToChange);
                }
                    while ((inlineEvent != eventPriorToChange));
            }
        }
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChangedEvent;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class SyncronizeRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="Syncronize", Namespace="http://www.elvivia.com", Order=0)]
        public SovietChallengeWebSL.JavelinServer.SyncronizeRequestBody Body;
        
        public SyncronizeRequest() {
        }
        
        public SyncronizeRequest(SovietChallengeWebSL.JavelinServer.SyncronizeRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.elvivia.com")]
    public class SyncronizeRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public SovietChallengeWebSL.JavelinServer.JavelinRequest request;
        
        public SyncronizeRequestBody() {
        }
        
        public SyncronizeRequestBody(SovietChallengeWebSL.JavelinServer.JavelinRequest request) {
            this.request = request;
        }
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class SyncronizeResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="SyncronizeResponse", Namespace="http://www.elvivia.com", Order=0)]
        public SovietChallengeWebSL.JavelinServer.SyncronizeResponseBody Body;
        
        public SyncronizeResponse() {
        }
        
        public SyncronizeResponse(SovietChallengeWebSL.JavelinServer.SyncronizeResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://www.elvivia.com")]
    public class SyncronizeResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public SovietChallengeWebSL.JavelinServer.JavelinResponse SyncronizeResult;
        
        public SyncronizeResponseBody() {
        }
        
        public SyncronizeResponseBody(SovietChallengeWebSL.JavelinServer.JavelinResponse SyncronizeResult) {
            this.SyncronizeResult = SyncronizeResult;
        }
    }
}

namespace SovietChallengeWebSL.JavelinServer {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class SyncronizeCompletedEventArgs : System.ComponentModel.AsyncCompletedEventArgs {
        
        private object[] results;
        
        public SyncronizeCompletedEventArgs(object[] results, System.Exception exception, bool cancelled, object userState) : 
                base(exception, cancelled, userState) {
            this.results = results;
        }
        
        public SovietChallengeWebSL.JavelinServer.JavelinResponse Result {
            get {
                this.RaiseExceptionIfNecessary();
                return ((SovietChallengeWebSL.JavelinServer.JavelinResponse)(this.results[0]));
            }
        }
    }
}
