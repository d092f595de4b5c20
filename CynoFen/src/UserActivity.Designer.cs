namespace CynoFen {

    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class UserActivity {

        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal UserActivity() {
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("CynoFen.UserActivity", typeof(UserActivity).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        internal static string _4400 {
            get {
                return ResourceManager.GetString("4400", resourceCulture);
            }
        }

        internal static string _4401 {
            get {
                return ResourceManager.GetString("4401", resourceCulture);
            }
        }

        internal static string _4402 {
            get {
                return ResourceManager.GetString("4402", resourceCulture);
            }
        }

        internal static string _4403 {
            get {
                return ResourceManager.GetString("4403", resourceCulture);
            }
        }

        internal static string _4404 {
            get {
                return ResourceManager.GetString("4404", resourceCulture);
            }
        }

        internal static string _4405 {
            get {
                return ResourceManager.GetString("4405", resourceCulture);
            }
        }

        internal static string _4406 {
            get {
                return ResourceManager.GetString("4406", resourceCulture);
            }
        }

        internal static string _4407 {
            get {
                return ResourceManager.GetString("4407", resourceCulture);
            }
        }

        internal static string _4408 {
            get {
                return ResourceManager.GetString("4408", resourceCulture);
            }
        }

        internal static string _4409 {
            get {
                return ResourceManager.GetString("4409", resourceCulture);
            }
        }

        internal static string _4410 {
            get {
                return ResourceManager.GetString("4410", resourceCulture);
            }
        }

        internal static string _4411 {
            get {
                return ResourceManager.GetString("4411", resourceCulture);
            }
        }

        internal static string _4412 {
            get {
                return ResourceManager.GetString("4412", resourceCulture);
            }
        }

        internal static string _4413 {
            get {
                return ResourceManager.GetString("4413", resourceCulture);
            }
        }

        internal static string _4414 {
            get {
                return ResourceManager.GetString("4414", resourceCulture);
            }
        }

        internal static string _4415 {
            get {
                return ResourceManager.GetString("4415", resourceCulture);
            }
        }

        internal static string _4416 {
            get {
                return ResourceManager.GetString("4416", resourceCulture);
            }
        }

        internal static string _4417 {
            get {
                return ResourceManager.GetString("4417", resourceCulture);
            }
        }

        internal static string _4418 {
            get {
                return ResourceManager.GetString("4418", resourceCulture);
            }
        }

        internal static string _4419 {
            get {
                return ResourceManager.GetString("4419", resourceCulture);
            }
        }

        internal static string _4420 {
            get {
                return ResourceManager.GetString("4420", resourceCulture);
            }
        }

        internal static string _4421 {
            get {
                return ResourceManager.GetString("4421", resourceCulture);
            }
        }

        internal static string _4422 {
            get {
                return ResourceManager.GetString("4422", resourceCulture);
            }
        }
        internal static string _4423 {
            get {
                return ResourceManager.GetString("4423", resourceCulture);
            }
        }
        
        internal static string _4424 {
            get {
                return ResourceManager.GetString("4424", resourceCulture);
            }
        }
        
        internal static string _4425 {
            get {
                return ResourceManager.GetString("4425", resourceCulture);
            }
        }
        
        internal static string _4426 {
            get {
                return ResourceManager.GetString("4426", resourceCulture);
            }
        }
        
        internal static string _4427 {
            get {
                return ResourceManager.GetString("4427", resourceCulture);
            }
        }
        
        internal static string _4428 {
            get {
                return ResourceManager.GetString("4428", resourceCulture);
            }
        }
        
        internal static string _4429 {
            get {
                return ResourceManager.GetString("4429", resourceCulture);
            }
        }
        
        internal static string _4430 {
            get {
                return ResourceManager.GetString("4430", resourceCulture);
            }
        }
        
        internal static string _4431 {
            get {
                return ResourceManager.GetString("4431", resourceCulture);
            }
        }
        
        internal static string _4432 {
            get {
                return ResourceManager.GetString("4432", resourceCulture);
            }
        }
        
        internal static string _4433 {
            get {
                return ResourceManager.GetString("4433", resourceCulture);
            }
        }
        
        internal static string _4434 {
            get {
                return ResourceManager.GetString("4434", resourceCulture);
            }
        }
        
        internal static string _4435 {
            get {
                return ResourceManager.GetString("4435", resourceCulture);
            }
        }
        
        internal static string _4436 {
            get {
                return ResourceManager.GetString("4436", resourceCulture);
            }
        }
        
        internal static string _4437 {
            get {
                return ResourceManager.GetString("4437", resourceCulture);
            }
        }
        
        internal static string _4438 {
            get {
                return ResourceManager.GetString("4438", resourceCulture);
            }
        }
        
        internal static string _4439 {
            get {
                return ResourceManager.GetString("4439", resourceCulture);
            }
        }
        
        internal static string _4440 {
            get {
                return ResourceManager.GetString("4440", resourceCulture);
            }
        }
        
        internal static string _4441 {
            get {
                return ResourceManager.GetString("4441", resourceCulture);
            }
        }
        
        internal static string _4442 {
            get {
                return ResourceManager.GetString("4442", resourceCulture);
            }
        }
        
        internal static string _4443 {
            get {
                return ResourceManager.GetString("4443", resourceCulture);
            }
        }
        
        internal static string _4444 {
            get {
                return ResourceManager.GetString("4444", resourceCulture);
            }
        }
        
        internal static string _4445 {
            get {
                return ResourceManager.GetString("4445", resourceCulture);
            }
        }
        
        internal static string _4446 {
            get {
                return ResourceManager.GetString("4446", resourceCulture);
            }
        }
        
        internal static string _4447 {
            get {
                return ResourceManager.GetString("4447", resourceCulture);
            }
        }
        
        internal static string _4448 {
            get {
                return ResourceManager.GetString("4448", resourceCulture);
            }
        }
        
        internal static string _4449 {
            get {
                return ResourceManager.GetString("4449", resourceCulture);
            }
        }
        
        internal static string _4450 {
            get {
                return ResourceManager.GetString("4450", resourceCulture);
            }
        }
        
        internal static string _4451 {
            get {
                return ResourceManager.GetString("4451", resourceCulture);
            }
        }
        
        internal static string _4452 {
            get {
                return ResourceManager.GetString("4452", resourceCulture);
            }
        }
        
        internal static string _4700 {
            get {
                return ResourceManager.GetString("4700", resourceCulture);
            }
        }

        internal static string _4701 {
            get {
                return ResourceManager.GetString("4701", resourceCulture);
            }
        }
        
        internal static string _4702 {
            get {
                return ResourceManager.GetString("4702", resourceCulture);
            }
        }
        
        internal static string _4703 {
            get {
                return ResourceManager.GetString("4703", resourceCulture);
            }
        }
        
        internal static string _4704 {
            get {
                return ResourceManager.GetString("4704", resourceCulture);
            }
        }
        
        internal static string _4705 {
            get {
                return ResourceManager.GetString("4705", resourceCulture);
            }
        }
        
        internal static string _4706 {
            get {
                return ResourceManager.GetString("4706", resourceCulture);
            }
        }
        
        internal static string _4707 {
            get {
                return ResourceManager.GetString("4707", resourceCulture);
            }
        }
        
        internal static string _4708 {
            get {
                return ResourceManager.GetString("4708", resourceCulture);
            }
        }
        
        internal static string _4709 {
            get {
                return ResourceManager.GetString("4709", resourceCulture);
            }
        }
        
        internal static string _4710 {
            get {
                return ResourceManager.GetString("4710", resourceCulture);
            }
        }
        
        internal static string _4711 {
            get {
                return ResourceManager.GetString("4711", resourceCulture);
            }
        }
        
        internal static string _4712 {
            get {
                return ResourceManager.GetString("4712", resourceCulture);
            }
        }
        
        internal static string _4800 {
            get {
                return ResourceManager.GetString("4800", resourceCulture);
            }
        }
        
        internal static string _4801 {
            get {
                return ResourceManager.GetString("4801", resourceCulture);
            }
        }
        
        internal static string _4802 {
            get {
                return ResourceManager.GetString("4802", resourceCulture);
            }
        }
        
        internal static string _4803 {
            get {
                return ResourceManager.GetString("4803", resourceCulture);
            }
        }
        
        internal static string _4804 {
            get {
                return ResourceManager.GetString("4804", resourceCulture);
            }
        }
        
        internal static string _4805 {
            get {
                return ResourceManager.GetString("4805", resourceCulture);
            }
        }
        
        internal static string _4806 {
            get {
                return ResourceManager.GetString("4806", resourceCulture);
            }
        }
        
        internal static string _4807 {
            get {
                return ResourceManager.GetString("4807", resourceCulture);
            }
        }
        
        internal static string _4808 {
            get {
                return ResourceManager.GetString("4808", resourceCulture);
            }
        }
        
        internal static string _4809 {
            get {
                return ResourceManager.GetString("4809", resourceCulture);
            }
        }
        
        internal static string _4810 {
            get {
                return ResourceManager.GetString("4810", resourceCulture);
            }
        }
        
        internal static string _4811 {
            get {
                return ResourceManager.GetString("4811", resourceCulture);
            }
        }
        
        internal static string _4812 {
            get {
                return ResourceManager.GetString("4812", resourceCulture);
            }
        }
        
        internal static string _4813 {
            get {
                return ResourceManager.GetString("4813", resourceCulture);
            }
        }
        
        internal static string _4814 {
            get {
                return ResourceManager.GetString("4814", resourceCulture);
            }
        }
        
        internal static string _4815 {
            get {
                return ResourceManager.GetString("4815", resourceCulture);
            }
        }
        
        internal static string _4816 {
            get {
                return ResourceManager.GetString("4816", resourceCulture);
            }
        }
        
        internal static string _4817 {
            get {
                return ResourceManager.GetString("4817", resourceCulture);
            }
        }
        
        internal static string _4818 {
            get {
                return ResourceManager.GetString("4818", resourceCulture);
            }
        }
        
        internal static string _4819 {
            get {
                return ResourceManager.GetString("4819", resourceCulture);
            }
        }
        
        internal static string _4820 {
            get {
                return ResourceManager.GetString("4820", resourceCulture);
            }
        }
        
        internal static string _4821 {
            get {
                return ResourceManager.GetString("4821", resourceCulture);
            }
        }
        
        internal static string _4822 {
            get {
                return ResourceManager.GetString("4822", resourceCulture);
            }
        }
        
        internal static string _4823 {
            get {
                return ResourceManager.GetString("4823", resourceCulture);
            }
        }
        
        internal static string _4824 {
            get {
                return ResourceManager.GetString("4824", resourceCulture);
            }
        }
        
        internal static string _4825 {
            get {
                return ResourceManager.GetString("4825", resourceCulture);
            }
        }
        
        internal static string _4826 {
            get {
                return ResourceManager.GetString("4826", resourceCulture);
            }
        }
        
        internal static string _4827 {
            get {
                return ResourceManager.GetString("4827", resourceCulture);
            }
        }
        
        internal static string _4828 {
            get {
                return ResourceManager.GetString("4828", resourceCulture);
            }
        }
        
        internal static string _4829 {
            get {
                return ResourceManager.GetString("4829", resourceCulture);
            }
        }
        
        internal static string _5000 {
            get {
                return ResourceManager.GetString("5000", resourceCulture);
            }
        }
        
        internal static string _5001 {
            get {
                return ResourceManager.GetString("5001", resourceCulture);
            }
        }
        
        internal static string _5002 {
            get {
                return ResourceManager.GetString("5002", resourceCulture);
            }
        }
        
        internal static string _5003 {
            get {
                return ResourceManager.GetString("5003", resourceCulture);
            }
        }
        
        internal static string _5004 {
            get {
                return ResourceManager.GetString("5004", resourceCulture);
            }
        }
        
        internal static string _5005 {
            get {
                return ResourceManager.GetString("5005", resourceCulture);
            }
        }
        
        internal static string _5006 {
            get {
                return ResourceManager.GetString("5006", resourceCulture);
            }
        }
        
        internal static string _5100 {
            get {
                return ResourceManager.GetString("5100", resourceCulture);
            }
        }
        
        internal static string _5101 {
            get {
                return ResourceManager.GetString("5101", resourceCulture);
            }
        }
        
        internal static string _5102 {
            get {
                return ResourceManager.GetString("5102", resourceCulture);
            }
        }
        
        internal static string _5103 {
            get {
                return ResourceManager.GetString("5103", resourceCulture);
            }
        }
        
        internal static string _5104 {
            get {
                return ResourceManager.GetString("5104", resourceCulture);
            }
        }
        
        internal static string _5105 {
            get {
                return ResourceManager.GetString("5105", resourceCulture);
            }
        }
        
        internal static string _5106 {
            get {
                return ResourceManager.GetString("5106", resourceCulture);
            }
        }
        
        internal static string _5107 {
            get {
                return ResourceManager.GetString("5107", resourceCulture);
            }
        }
        
        internal static string _5108 {
            get {
                return ResourceManager.GetString("5108", resourceCulture);
            }
        }
        
        internal static string _5109 {
            get {
                return ResourceManager.GetString("5109", resourceCulture);
            }
        }
        
        internal static string _5110 {
            get {
                return ResourceManager.GetString("5110", resourceCulture);
            }
        }
        
        internal static string _5111 {
            get {
                return ResourceManager.GetString("5111", resourceCulture);
            }
        }
        
        internal static string _5200 {
            get {
                return ResourceManager.GetString("5200", resourceCulture);
            }
        }
        
        internal static string _5301 {
            get {
                return ResourceManager.GetString("5301", resourceCulture);
            }
        }
        
        internal static string _5400 {
            get {
                return ResourceManager.GetString("5400", resourceCulture);
            }
        }
        
        internal static string _5401 {
            get {
                return ResourceManager.GetString("5401", resourceCulture);
            }
        }
        
        internal static string _5402 {
            get {
                return ResourceManager.GetString("5402", resourceCulture);
            }
        }
        
        internal static string _5403 {
            get {
                return ResourceManager.GetString("5403", resourceCulture);
            }
        }
        
        internal static string _5404 {
            get {
                return ResourceManager.GetString("5404", resourceCulture);
            }
        }
        
        internal static string _5405 {
            get {
                return ResourceManager.GetString("5405", resourceCulture);
            }
        }
        
        internal static string _5406 {
            get {
                return ResourceManager.GetString("5406", resourceCulture);
            }
        }
        
        internal static string _5407 {
            get {
                return ResourceManager.GetString("5407", resourceCulture);
            }
        }
        
        internal static string _5408 {
            get {
                return ResourceManager.GetString("5408", resourceCulture);
            }
        }
        
        internal static string _5409 {
            get {
                return ResourceManager.GetString("5409", resourceCulture);
            }
        }
        
        internal static string _5410 {
            get {
                return ResourceManager.GetString("5410", resourceCulture);
            }
        }
        
        internal static string _5411 {
            get {
                return ResourceManager.GetString("5411", resourceCulture);
            }
        }
        
        internal static string _5412 {
            get {
                return ResourceManager.GetString("5412", resourceCulture);
            }
        }
        
        internal static string _5413 {
            get {
                return ResourceManager.GetString("5413", resourceCulture);
            }
        }
        
        internal static string _5414 {
            get {
                return ResourceManager.GetString("5414", resourceCulture);
            }
        }
        
        internal static string _5415 {
            get {
                return ResourceManager.GetString("5415", resourceCulture);
            }
        }
        
        internal static string _5416 {
            get {
                return ResourceManager.GetString("5416", resourceCulture);
            }
        }
        
        internal static string _5417 {
            get {
                return ResourceManager.GetString("5417", resourceCulture);
            }
        }
        
        internal static string _5418 {
            get {
                return ResourceManager.GetString("5418", resourceCulture);
            }
        }
        
        internal static string _5419 {
            get {
                return ResourceManager.GetString("5419", resourceCulture);
            }
        }
        
        internal static string _5420 {
            get {
                return ResourceManager.GetString("5420", resourceCulture);
            }
        }
        
        internal static string _5421 {
            get {
                return ResourceManager.GetString("5421", resourceCulture);
            }
        }
        
        internal static string _5422 {
            get {
                return ResourceManager.GetString("5422", resourceCulture);
            }
        }
        
        internal static string _5423 {
            get {
                return ResourceManager.GetString("5423", resourceCulture);
            }
        }
        
        internal static string _5424 {
            get {
                return ResourceManager.GetString("5424", resourceCulture);
            }
        }
        
        internal static string _5425 {
            get {
                return ResourceManager.GetString("5425", resourceCulture);
            }
        }
        
        internal static string _5426 {
            get {
                return ResourceManager.GetString("5426", resourceCulture);
            }
        }
        
        internal static string _5427 {
            get {
                return ResourceManager.GetString("5427", resourceCulture);
            }
        }
        
        internal static string _5428 {
            get {
                return ResourceManager.GetString("5428", resourceCulture);
            }
        }
        
        internal static string _5429 {
            get {
                return ResourceManager.GetString("5429", resourceCulture);
            }
        }
        
        internal static string _5430 {
            get {
                return ResourceManager.GetString("5430", resourceCulture);
            }
        }
        
        internal static string _5431 {
            get {
                return ResourceManager.GetString("5431", resourceCulture);
            }
        }
        
        internal static string _5432 {
            get {
                return ResourceManager.GetString("5432", resourceCulture);
            }
        }
        
        internal static string _5435 {
            get {
                return ResourceManager.GetString("5435", resourceCulture);
            }
        }
        
        internal static string _5436 {
            get {
                return ResourceManager.GetString("5436", resourceCulture);
            }
        }
        
        internal static string _5437 {
            get {
                return ResourceManager.GetString("5437", resourceCulture);
            }
        }
        
        internal static string _5438 {
            get {
                return ResourceManager.GetString("5438", resourceCulture);
            }
        }
        
        internal static string _5439 {
            get {
                return ResourceManager.GetString("5439", resourceCulture);
            }
        }
        
        internal static string _5440 {
            get {
                return ResourceManager.GetString("5440", resourceCulture);
            }
        }
        
        internal static string _5441 {
            get {
                return ResourceManager.GetString("5441", resourceCulture);
            }
        }
        
        internal static string _5442 {
            get {
                return ResourceManager.GetString("5442", resourceCulture);
            }
        }
        
        internal static string _5443 {
            get {
                return ResourceManager.GetString("5443", resourceCulture);
            }
        }
        
        internal static string _5444 {
            get {
                return ResourceManager.GetString("5444", resourceCulture);
            }
        }
    }
}
