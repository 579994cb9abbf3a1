namespace was.net.aws.artsearch.Amazon.ECS {

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class AWSECommerceServicePortTypeClient : System.ServiceModel.ClientBase<AWSECommerceServicePortType>, AWSECommerceServicePortType {

        private BeginOperationDelegate onBeginItemSearchDelegate;

        private EndOperationDelegate onEndItemSearchDelegate;

        private System.Threading.SendOrPostCallback onItemSearchCompletedDelegate;

        private BeginOperationDelegate onBeginItemLookupDelegate;

        private EndOperationDelegate onEndItemLookupDelegate;

        private System.Threading.SendOrPostCallback onItemLookupCompletedDelegate;

        private BeginOperationDelegate onBeginBrowseNodeLookupDelegate;

        private EndOperationDelegate onEndBrowseNodeLookupDelegate;

        private System.Threading.SendOrPostCallback onBrowseNodeLookupCompletedDelegate;

        private BeginOperationDelegate onBeginSimilarityLookupDelegate;

        private EndOperationDelegate onEndSimilarityLookupDelegate;

        private System.Threading.SendOrPostCallback onSimilarityLookupCompletedDelegate;

        private BeginOperationDelegate onBeginCartGetDelegate;

        private EndOperationDelegate onEndCartGetDelegate;

        private System.Threading.SendOrPostCallback onCartGetCompletedDelegate;

        private BeginOperationDelegate onBeginCartAddDelegate;

        private EndOperationDelegate onEndCartAddDelegate;

        private System.Threading.SendOrPostCallback onCartAddCompletedDelegate;

        private BeginOperationDelegate onBeginCartCreateDelegate;

        private EndOperationDelegate onEndCartCreateDelegate;

        private System.Threading.SendOrPostCallback onCartCreateCompletedDelegate;

        private BeginOperationDelegate onBeginCartModifyDelegate;

        private EndOperationDelegate onEndCartModifyDelegate;

        private System.Threading.SendOrPostCallback onCartModifyCompletedDelegate;

        private BeginOperationDelegate onBeginCartClearDelegate;

        private EndOperationDelegate onEndCartClearDelegate;

        private System.Threading.SendOrPostCallback onCartClearCompletedDelegate;

        /// <remarks/>
        public event System.EventHandler<ItemSearchCompletedEventArgs> ItemSearchCompleted;
        
        /// <remarks/>
        public event System.EventHandler<ItemLookupCompletedEventArgs> ItemLookupCompleted;
        
        /// <remarks/>
        public event System.EventHandler<BrowseNodeLookupCompletedEventArgs> BrowseNodeLookupCompleted;
        
        /// <remarks/>
        public event System.EventHandler<SimilarityLookupCompletedEventArgs> SimilarityLookupCompleted;
        
        /// <remarks/>
        public event System.EventHandler<CartGetCompletedEventArgs> CartGetCompleted;
        
        /// <remarks/>
        public event System.EventHandler<CartAddCompletedEventArgs> CartAddCompleted;
        
        /// <remarks/>
        public event System.EventHandler<CartCreateCompletedEventArgs> CartCreateCompleted;
        
        /// <remarks/>
        public event System.EventHandler<CartModifyCompletedEventArgs> CartModifyCompleted;
        
        /// <remarks/>
        public event System.EventHandler<CartClearCompletedEventArgs> CartClearCompleted;

        /// <remarks/>
        public AWSECommerceServicePortTypeClient() {
        }

        /// <remarks/>
        public AWSECommerceServicePortTypeClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        /// <remarks/>
        public AWSECommerceServicePortTypeClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public AWSECommerceServicePortTypeClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        /// <remarks/>
        public AWSECommerceServicePortTypeClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ItemSearchResponse1 AWSECommerceServicePortType.ItemSearch(ItemSearchRequest1 request) {
            return base.Channel.ItemSearch(request);
        }
        
        /// <remarks/>
        public ItemSearchResponse ItemSearch(ItemSearch ItemSearch1) {
            ItemSearchRequest1 inValue = new ItemSearchRequest1();
            inValue.ItemSearch = ItemSearch1;
            ItemSearchResponse1 retVal = ((AWSECommerceServicePortType)(this)).ItemSearch(inValue);
            return retVal.ItemSearchResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult AWSECommerceServicePortType.BeginItemSearch(ItemSearchRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginItemSearch(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginItemSearch(ItemSearch ItemSearch, System.AsyncCallback callback, object asyncState) {
            ItemSearchRequest1 inValue = new ItemSearchRequest1();
            inValue.ItemSearch = ItemSearch;
            return ((AWSECommerceServicePortType)(this)).BeginItemSearch(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ItemSearchResponse1 AWSECommerceServicePortType.EndItemSearch(System.IAsyncResult result) {
            return base.Channel.EndItemSearch(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ItemSearchResponse EndItemSearch(System.IAsyncResult result) {
            ItemSearchResponse1 retVal = ((AWSECommerceServicePortType)(this)).EndItemSearch(result);
            return retVal.ItemSearchResponse;
        }
        
        private System.IAsyncResult onBeginItemSearch(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ItemSearch ItemSearch1 = ((ItemSearch)(inValues[0]));
            return this.BeginItemSearch(ItemSearch1, callback, asyncState);
        }
        
        private object[] onEndItemSearch(System.IAsyncResult result) {
            ItemSearchResponse retVal = this.EndItemSearch(result);
            return new object[] {
                    retVal};
        }
        
        private void onItemSearchCompleted(object state) {
            if ((this.ItemSearchCompleted != null)) {
                System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.ItemSearchCompleted(this, new ItemSearchCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ItemSearchAsync(ItemSearch ItemSearch) {
            this.ItemSearchAsync(ItemSearch, null);
        }
        
        /// <remarks/>
        public void ItemSearchAsync(ItemSearch ItemSearch, object userState) {
            if ((this.onBeginItemSearchDelegate == null)) {
                this.onBeginItemSearchDelegate = new BeginOperationDelegate(this.onBeginItemSearch);
            }
            if ((this.onEndItemSearchDelegate == null)) {
                this.onEndItemSearchDelegate = new EndOperationDelegate(this.onEndItemSearch);
            }
            if ((this.onItemSearchCompletedDelegate == null)) {
                this.onItemSearchCompletedDelegate = new System.Threading.SendOrPostCallback(this.onItemSearchCompleted);
            }
            base.InvokeAsync(this.onBeginItemSearchDelegate, new object[] {
                        ItemSearch}, this.onEndItemSearchDelegate, this.onItemSearchCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ItemLookupResponse1 AWSECommerceServicePortType.ItemLookup(ItemLookupRequest1 request) {
            return base.Channel.ItemLookup(request);
        }
        
        /// <remarks/>
        public ItemLookupResponse ItemLookup(ItemLookup ItemLookup1) {
            ItemLookupRequest1 inValue = new ItemLookupRequest1();
            inValue.ItemLookup = ItemLookup1;
            ItemLookupResponse1 retVal = ((AWSECommerceServicePortType)(this)).ItemLookup(inValue);
            return retVal.ItemLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult AWSECommerceServicePortType.BeginItemLookup(ItemLookupRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginItemLookup(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginItemLookup(ItemLookup ItemLookup, System.AsyncCallback callback, object asyncState) {
            ItemLookupRequest1 inValue = new ItemLookupRequest1();
            inValue.ItemLookup = ItemLookup;
            return ((AWSECommerceServicePortType)(this)).BeginItemLookup(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        ItemLookupResponse1 AWSECommerceServicePortType.EndItemLookup(System.IAsyncResult result) {
            return base.Channel.EndItemLookup(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public ItemLookupResponse EndItemLookup(System.IAsyncResult result) {
            ItemLookupResponse1 retVal = ((AWSECommerceServicePortType)(this)).EndItemLookup(result);
            return retVal.ItemLookupResponse;
        }
        
        private System.IAsyncResult onBeginItemLookup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            ItemLookup ItemLookup1 = ((ItemLookup)(inValues[0]));
            return this.BeginItemLookup(ItemLookup1, callback, asyncState);
        }
        
        private object[] onEndItemLookup(System.IAsyncResult result) {
            ItemLookupResponse retVal = this.EndItemLookup(result);
            return new object[] {
                    retVal};
        }
        
        private void onItemLookupCompleted(object state) {
            if ((this.ItemLookupCompleted != null)) {
                System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.ItemLookupCompleted(this, new ItemLookupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void ItemLookupAsync(ItemLookup ItemLookup) {
            this.ItemLookupAsync(ItemLookup, null);
        }
        
        /// <remarks/>
        public void ItemLookupAsync(ItemLookup ItemLookup, object userState) {
            if ((this.onBeginItemLookupDelegate == null)) {
                this.onBeginItemLookupDelegate = new BeginOperationDelegate(this.onBeginItemLookup);
            }
            if ((this.onEndItemLookupDelegate == null)) {
                this.onEndItemLookupDelegate = new EndOperationDelegate(this.onEndItemLookup);
            }
            if ((this.onItemLookupCompletedDelegate == null)) {
                this.onItemLookupCompletedDelegate = new System.Threading.SendOrPostCallback(this.onItemLookupCompleted);
            }
            base.InvokeAsync(this.onBeginItemLookupDelegate, new object[] {
                        ItemLookup}, this.onEndItemLookupDelegate, this.onItemLookupCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BrowseNodeLookupResponse1 AWSECommerceServicePortType.BrowseNodeLookup(BrowseNodeLookupRequest1 request) {
            return base.Channel.BrowseNodeLookup(request);
        }
        
        /// <remarks/>
        public BrowseNodeLookupResponse BrowseNodeLookup(BrowseNodeLookup BrowseNodeLookup1) {
            BrowseNodeLookupRequest1 inValue = new BrowseNodeLookupRequest1();
            inValue.BrowseNodeLookup = BrowseNodeLookup1;
            BrowseNodeLookupResponse1 retVal = ((AWSECommerceServicePortType)(this)).BrowseNodeLookup(inValue);
            return retVal.BrowseNodeLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult AWSECommerceServicePortType.BeginBrowseNodeLookup(BrowseNodeLookupRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginBrowseNodeLookup(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginBrowseNodeLookup(BrowseNodeLookup BrowseNodeLookup, System.AsyncCallback callback, object asyncState) {
            BrowseNodeLookupRequest1 inValue = new BrowseNodeLookupRequest1();
            inValue.BrowseNodeLookup = BrowseNodeLookup;
            return ((AWSECommerceServicePortType)(this)).BeginBrowseNodeLookup(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        BrowseNodeLookupResponse1 AWSECommerceServicePortType.EndBrowseNodeLookup(System.IAsyncResult result) {
            return base.Channel.EndBrowseNodeLookup(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public BrowseNodeLookupResponse EndBrowseNodeLookup(System.IAsyncResult result) {
            BrowseNodeLookupResponse1 retVal = ((AWSECommerceServicePortType)(this)).EndBrowseNodeLookup(result);
            return retVal.BrowseNodeLookupResponse;
        }
        
        private System.IAsyncResult onBeginBrowseNodeLookup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            BrowseNodeLookup BrowseNodeLookup1 = ((BrowseNodeLookup)(inValues[0]));
            return this.BeginBrowseNodeLookup(BrowseNodeLookup1, callback, asyncState);
        }
        
        private object[] onEndBrowseNodeLookup(System.IAsyncResult result) {
            BrowseNodeLookupResponse retVal = this.EndBrowseNodeLookup(result);
            return new object[] {
                    retVal};
        }
        
        private void onBrowseNodeLookupCompleted(object state) {
            if ((this.BrowseNodeLookupCompleted != null)) {
                System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.BrowseNodeLookupCompleted(this, new BrowseNodeLookupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void BrowseNodeLookupAsync(BrowseNodeLookup BrowseNodeLookup) {
            this.BrowseNodeLookupAsync(BrowseNodeLookup, null);
        }
        
        /// <remarks/>
        public void BrowseNodeLookupAsync(BrowseNodeLookup BrowseNodeLookup, object userState) {
            if ((this.onBeginBrowseNodeLookupDelegate == null)) {
                this.onBeginBrowseNodeLookupDelegate = new BeginOperationDelegate(this.onBeginBrowseNodeLookup);
            }
            if ((this.onEndBrowseNodeLookupDelegate == null)) {
                this.onEndBrowseNodeLookupDelegate = new EndOperationDelegate(this.onEndBrowseNodeLookup);
            }
            if ((this.onBrowseNodeLookupCompletedDelegate == null)) {
                this.onBrowseNodeLookupCompletedDelegate = new System.Threading.SendOrPostCallback(this.onBrowseNodeLookupCompleted);
            }
            base.InvokeAsync(this.onBeginBrowseNodeLookupDelegate, new object[] {
                        BrowseNodeLookup}, this.onEndBrowseNodeLookupDelegate, this.onBrowseNodeLookupCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SimilarityLookupResponse1 AWSECommerceServicePortType.SimilarityLookup(SimilarityLookupRequest1 request) {
            return base.Channel.SimilarityLookup(request);
        }
        
        /// <remarks/>
        public SimilarityLookupResponse SimilarityLookup(SimilarityLookup SimilarityLookup1) {
            SimilarityLookupRequest1 inValue = new SimilarityLookupRequest1();
            inValue.SimilarityLookup = SimilarityLookup1;
            SimilarityLookupResponse1 retVal = ((AWSECommerceServicePortType)(this)).SimilarityLookup(inValue);
            return retVal.SimilarityLookupResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult AWSECommerceServicePortType.BeginSimilarityLookup(SimilarityLookupRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginSimilarityLookup(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginSimilarityLookup(SimilarityLookup SimilarityLookup, System.AsyncCallback callback, object asyncState) {
            SimilarityLookupRequest1 inValue = new SimilarityLookupRequest1();
            inValue.SimilarityLookup = SimilarityLookup;
            return ((AWSECommerceServicePortType)(this)).BeginSimilarityLookup(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        SimilarityLookupResponse1 AWSECommerceServicePortType.EndSimilarityLookup(System.IAsyncResult result) {
            return base.Channel.EndSimilarityLookup(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public SimilarityLookupResponse EndSimilarityLookup(System.IAsyncResult result) {
            SimilarityLookupResponse1 retVal = ((AWSECommerceServicePortType)(this)).EndSimilarityLookup(result);
            return retVal.SimilarityLookupResponse;
        }
        
        private System.IAsyncResult onBeginSimilarityLookup(object[] inValues, System.AsyncCallback callback, object asyncState) {
            SimilarityLookup SimilarityLookup1 = ((SimilarityLookup)(inValues[0]));
            return this.BeginSimilarityLookup(SimilarityLookup1, callback, asyncState);
        }
        
        private object[] onEndSimilarityLookup(System.IAsyncResult result) {
            SimilarityLookupResponse retVal = this.EndSimilarityLookup(result);
            return new object[] {
                    retVal};
        }
        
        private void onSimilarityLookupCompleted(object state) {
            if ((this.SimilarityLookupCompleted != null)) {
                System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.SimilarityLookupCompleted(this, new SimilarityLookupCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void SimilarityLookupAsync(SimilarityLookup SimilarityLookup) {
            this.SimilarityLookupAsync(SimilarityLookup, null);
        }
        
        /// <remarks/>
        public void SimilarityLookupAsync(SimilarityLookup SimilarityLookup, object userState) {
            if ((this.onBeginSimilarityLookupDelegate == null)) {
                this.onBeginSimilarityLookupDelegate = new BeginOperationDelegate(this.onBeginSimilarityLookup);
            }
            if ((this.onEndSimilarityLookupDelegate == null)) {
                this.onEndSimilarityLookupDelegate = new EndOperationDelegate(this.onEndSimilarityLookup);
            }
            if ((this.onSimilarityLookupCompletedDelegate == null)) {
                this.onSimilarityLookupCompletedDelegate = new System.Threading.SendOrPostCallback(this.onSimilarityLookupCompleted);
            }
            base.InvokeAsync(this.onBeginSimilarityLookupDelegate, new object[] {
                        SimilarityLookup}, this.onEndSimilarityLookupDelegate, this.onSimilarityLookupCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CartGetResponse1 AWSECommerceServicePortType.CartGet(CartGetRequest1 request) {
            return base.Channel.CartGet(request);
        }
        
        /// <remarks/>
        public CartGetResponse CartGet(CartGet CartGet1) {
            CartGetRequest1 inValue = new CartGetRequest1();
            inValue.CartGet = CartGet1;
            CartGetResponse1 retVal = ((AWSECommerceServicePortType)(this)).CartGet(inValue);
            return retVal.CartGetResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult AWSECommerceServicePortType.BeginCartGet(CartGetRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCartGet(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCartGet(CartGet CartGet, System.AsyncCallback callback, object asyncState) {
            CartGetRequest1 inValue = new CartGetRequest1();
            inValue.CartGet = CartGet;
            return ((AWSECommerceServicePortType)(this)).BeginCartGet(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CartGetResponse1 AWSECommerceServicePortType.EndCartGet(System.IAsyncResult result) {
            return base.Channel.EndCartGet(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CartGetResponse EndCartGet(System.IAsyncResult result) {
            CartGetResponse1 retVal = ((AWSECommerceServicePortType)(this)).EndCartGet(result);
            return retVal.CartGetResponse;
        }
        
        private System.IAsyncResult onBeginCartGet(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CartGet CartGet1 = ((CartGet)(inValues[0]));
            return this.BeginCartGet(CartGet1, callback, asyncState);
        }
        
        private object[] onEndCartGet(System.IAsyncResult result) {
            CartGetResponse retVal = this.EndCartGet(result);
            return new object[] {
                    retVal};
        }
        
        private void onCartGetCompleted(object state) {
            if ((this.CartGetCompleted != null)) {
                System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.CartGetCompleted(this, new CartGetCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CartGetAsync(CartGet CartGet) {
            this.CartGetAsync(CartGet, null);
        }
        
        /// <remarks/>
        public void CartGetAsync(CartGet CartGet, object userState) {
            if ((this.onBeginCartGetDelegate == null)) {
                this.onBeginCartGetDelegate = new BeginOperationDelegate(this.onBeginCartGet);
            }
            if ((this.onEndCartGetDelegate == null)) {
                this.onEndCartGetDelegate = new EndOperationDelegate(this.onEndCartGet);
            }
            if ((this.onCartGetCompletedDelegate == null)) {
                this.onCartGetCompletedDelegate = new System.Threading.SendOrPostCallback(this.onCartGetCompleted);
            }
            base.InvokeAsync(this.onBeginCartGetDelegate, new object[] {
                        CartGet}, this.onEndCartGetDelegate, this.onCartGetCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CartAddResponse1 AWSECommerceServicePortType.CartAdd(CartAddRequest1 request) {
            return base.Channel.CartAdd(request);
        }
        
        /// <remarks/>
        public CartAddResponse CartAdd(CartAdd CartAdd1) {
            CartAddRequest1 inValue = new CartAddRequest1();
            inValue.CartAdd = CartAdd1;
            CartAddResponse1 retVal = ((AWSECommerceServicePortType)(this)).CartAdd(inValue);
            return retVal.CartAddResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult AWSECommerceServicePortType.BeginCartAdd(CartAddRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCartAdd(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCartAdd(CartAdd CartAdd, System.AsyncCallback callback, object asyncState) {
            CartAddRequest1 inValue = new CartAddRequest1();
            inValue.CartAdd = CartAdd;
            return ((AWSECommerceServicePortType)(this)).BeginCartAdd(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CartAddResponse1 AWSECommerceServicePortType.EndCartAdd(System.IAsyncResult result) {
            return base.Channel.EndCartAdd(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CartAddResponse EndCartAdd(System.IAsyncResult result) {
            CartAddResponse1 retVal = ((AWSECommerceServicePortType)(this)).EndCartAdd(result);
            return retVal.CartAddResponse;
        }
        
        private System.IAsyncResult onBeginCartAdd(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CartAdd CartAdd1 = ((CartAdd)(inValues[0]));
            return this.BeginCartAdd(CartAdd1, callback, asyncState);
        }
        
        private object[] onEndCartAdd(System.IAsyncResult result) {
            CartAddResponse retVal = this.EndCartAdd(result);
            return new object[] {
                    retVal};
        }
        
        private void onCartAddCompleted(object state) {
            if ((this.CartAddCompleted != null)) {
                System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.CartAddCompleted(this, new CartAddCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CartAddAsync(CartAdd CartAdd) {
            this.CartAddAsync(CartAdd, null);
        }
        
        /// <remarks/>
        public void CartAddAsync(CartAdd CartAdd, object userState) {
            if ((this.onBeginCartAddDelegate == null)) {
                this.onBeginCartAddDelegate = new BeginOperationDelegate(this.onBeginCartAdd);
            }
            if ((this.onEndCartAddDelegate == null)) {
                this.onEndCartAddDelegate = new EndOperationDelegate(this.onEndCartAdd);
            }
            if ((this.onCartAddCompletedDelegate == null)) {
                this.onCartAddCompletedDelegate = new System.Threading.SendOrPostCallback(this.onCartAddCompleted);
            }
            base.InvokeAsync(this.onBeginCartAddDelegate, new object[] {
                        CartAdd}, this.onEndCartAddDelegate, this.onCartAddCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CartCreateResponse1 AWSECommerceServicePortType.CartCreate(CartCreateRequest1 request) {
            return base.Channel.CartCreate(request);
        }
        
        /// <remarks/>
        public CartCreateResponse CartCreate(CartCreate CartCreate1) {
            CartCreateRequest1 inValue = new CartCreateRequest1();
            inValue.CartCreate = CartCreate1;
            CartCreateResponse1 retVal = ((AWSECommerceServicePortType)(this)).CartCreate(inValue);
            return retVal.CartCreateResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult AWSECommerceServicePortType.BeginCartCreate(CartCreateRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCartCreate(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCartCreate(CartCreate CartCreate, System.AsyncCallback callback, object asyncState) {
            CartCreateRequest1 inValue = new CartCreateRequest1();
            inValue.CartCreate = CartCreate;
            return ((AWSECommerceServicePortType)(this)).BeginCartCreate(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CartCreateResponse1 AWSECommerceServicePortType.EndCartCreate(System.IAsyncResult result) {
            return base.Channel.EndCartCreate(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CartCreateResponse EndCartCreate(System.IAsyncResult result) {
            CartCreateResponse1 retVal = ((AWSECommerceServicePortType)(this)).EndCartCreate(result);
            return retVal.CartCreateResponse;
        }
        
        private System.IAsyncResult onBeginCartCreate(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CartCreate CartCreate1 = ((CartCreate)(inValues[0]));
            return this.BeginCartCreate(CartCreate1, callback, asyncState);
        }
        
        private object[] onEndCartCreate(System.IAsyncResult result) {
            CartCreateResponse retVal = this.EndCartCreate(result);
            return new object[] {
                    retVal};
        }
        
        private void onCartCreateCompleted(object state) {
            if ((this.CartCreateCompleted != null)) {
                System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.CartCreateCompleted(this, new CartCreateCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CartCreateAsync(CartCreate CartCreate) {
            this.CartCreateAsync(CartCreate, null);
        }
        
        /// <remarks/>
        public void CartCreateAsync(CartCreate CartCreate, object userState) {
            if ((this.onBeginCartCreateDelegate == null)) {
                this.onBeginCartCreateDelegate = new BeginOperationDelegate(this.onBeginCartCreate);
            }
            if ((this.onEndCartCreateDelegate == null)) {
                this.onEndCartCreateDelegate = new EndOperationDelegate(this.onEndCartCreate);
            }
            if ((this.onCartCreateCompletedDelegate == null)) {
                this.onCartCreateCompletedDelegate = new System.Threading.SendOrPostCallback(this.onCartCreateCompleted);
            }
            base.InvokeAsync(this.onBeginCartCreateDelegate, new object[] {
                        CartCreate}, this.onEndCartCreateDelegate, this.onCartCreateCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CartModifyResponse1 AWSECommerceServicePortType.CartModify(CartModifyRequest1 request) {
            return base.Channel.CartModify(request);
        }
        
        /// <remarks/>
        public CartModifyResponse CartModify(CartModify CartModify1) {
            CartModifyRequest1 inValue = new CartModifyRequest1();
            inValue.CartModify = CartModify1;
            CartModifyResponse1 retVal = ((AWSECommerceServicePortType)(this)).CartModify(inValue);
            return retVal.CartModifyResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult AWSECommerceServicePortType.BeginCartModify(CartModifyRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCartModify(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCartModify(CartModify CartModify, System.AsyncCallback callback, object asyncState) {
            CartModifyRequest1 inValue = new CartModifyRequest1();
            inValue.CartModify = CartModify;
            return ((AWSECommerceServicePortType)(this)).BeginCartModify(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CartModifyResponse1 AWSECommerceServicePortType.EndCartModify(System.IAsyncResult result) {
            return base.Channel.EndCartModify(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CartModifyResponse EndCartModify(System.IAsyncResult result) {
            CartModifyResponse1 retVal = ((AWSECommerceServicePortType)(this)).EndCartModify(result);
            return retVal.CartModifyResponse;
        }
        
        private System.IAsyncResult onBeginCartModify(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CartModify CartModify1 = ((CartModify)(inValues[0]));
            return this.BeginCartModify(CartModify1, callback, asyncState);
        }
        
        private object[] onEndCartModify(System.IAsyncResult result) {
            CartModifyResponse retVal = this.EndCartModify(result);
            return new object[] {
                    retVal};
        }
        
        private void onCartModifyCompleted(object state) {
            if ((this.CartModifyCompleted != null)) {
                System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.CartModifyCompleted(this, new CartModifyCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CartModifyAsync(CartModify CartModify) {
            this.CartModifyAsync(CartModify, null);
        }
        
        /// <remarks/>
        public void CartModifyAsync(CartModify CartModify, object userState) {
            if ((this.onBeginCartModifyDelegate == null)) {
                this.onBeginCartModifyDelegate = new BeginOperationDelegate(this.onBeginCartModify);
            }
            if ((this.onEndCartModifyDelegate == null)) {
                this.onEndCartModifyDelegate = new EndOperationDelegate(this.onEndCartModify);
            }
            if ((this.onCartModifyCompletedDelegate == null)) {
                this.onCartModifyCompletedDelegate = new System.Threading.SendOrPostCallback(this.onCartModifyCompleted);
            }
            base.InvokeAsync(this.onBeginCartModifyDelegate, new object[] {
                        CartModify}, this.onEndCartModifyDelegate, this.onCartModifyCompletedDelegate, userState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CartClearResponse1 AWSECommerceServicePortType.CartClear(CartClearRequest1 request) {
            return base.Channel.CartClear(request);
        }
        
        /// <remarks/>
        public CartClearResponse CartClear(CartClear CartClear1) {
            CartClearRequest1 inValue = new CartClearRequest1();
            inValue.CartClear = CartClear1;
            CartClearResponse1 retVal = ((AWSECommerceServicePortType)(this)).CartClear(inValue);
            return retVal.CartClearResponse;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        System.IAsyncResult AWSECommerceServicePortType.BeginCartClear(CartClearRequest1 request, System.AsyncCallback callback, object asyncState) {
            return base.Channel.BeginCartClear(request, callback, asyncState);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public System.IAsyncResult BeginCartClear(CartClear CartClear, System.AsyncCallback callback, object asyncState) {
            CartClearRequest1 inValue = new CartClearRequest1();
            inValue.CartClear = CartClear;
            return ((AWSECommerceServicePortType)(this)).BeginCartClear(inValue, callback, asyncState);
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CartClearResponse1 AWSECommerceServicePortType.EndCartClear(System.IAsyncResult result) {
            return base.Channel.EndCartClear(result);
        }
        
        /// <remarks/>
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        public CartClearResponse EndCartClear(System.IAsyncResult result) {
            CartClearResponse1 retVal = ((AWSECommerceServicePortType)(this)).EndCartClear(result);
            return retVal.CartClearResponse;
        }
        
        private System.IAsyncResult onBeginCartClear(object[] inValues, System.AsyncCallback callback, object asyncState) {
            CartClear CartClear1 = ((CartClear)(inValues[0]));
            return this.BeginCartClear(CartClear1, callback, asyncState);
        }
        
        private object[] onEndCartClear(System.IAsyncResult result) {
            CartClearResponse retVal = this.EndCartClear(result);
            return new object[] {
                    retVal};
        }
        
        private void onCartClearCompleted(object state) {
            if ((this.CartClearCompleted != null)) {
                System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs e = ((System.ServiceModel.ClientBase<AWSECommerceServicePortType>.InvokeAsyncCompletedEventArgs)(state));
                this.CartClearCompleted(this, new CartClearCompletedEventArgs(e.Results, e.Error, e.Cancelled, e.UserState));
            }
        }

        /// <remarks/>
        public void CartClearAsync(CartClear CartClear) {
            this.CartClearAsync(CartClear, null);
        }
        
        /// <remarks/>
        public void CartClearAsync(CartClear CartClear, object userState) {
            if ((this.onBeginCartClearDelegate == null)) {
                this.onBeginCartClearDelegate = new BeginOperationDelegate(this.onBeginCartClear);
            }
            if ((this.onEndCartClearDelegate == null)) {
                this.onEndCartClearDelegate = new EndOperationDelegate(this.onEndCartClear);
            }
            if ((this.onCartClearCompletedDelegate == null)) {
                this.onCartClearCompletedDelegate = new System.Threading.SendOrPostCallback(this.onCartClearCompleted);
            }
            base.InvokeAsync(this.onBeginCartClearDelegate, new object[] {
                        CartClear}, this.onEndCartClearDelegate, this.onCartClearCompletedDelegate, userState);
        }
    }
}
