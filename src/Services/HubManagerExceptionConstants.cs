using System;
using System.Globalization;
using Ixriren.Framework.Services.ExceptionResources;


namespace Ixriren.Framework.Services
{
    /// <summary>
    /// Static with no fields, so every member is a pure lookup or format over HubManager text and
    /// there is nothing to set up or dispose before use.
    /// </summary>
    public static class HubManagerExceptionConstants
    {
        #region EX_REGISTER_PROVIDERCAUSE
        /// <summary>
        /// Ids are string literals returned from getters, not const fields. Every region in this
        /// class returns a different value, so the id alone tells conditions apart even where two
        /// names look alike.
        /// </summary>
        public static string EX_REGISTER_PROVIDERCAUSE_Id
        {
            get
            {
                return "CBP50007";
            }
        }

        /// <summary>
        /// arg0 fills {0} in HubManager.EX_REGISTER_PROVIDERCAUSE_Cause. A null arg0 is rendered as
        /// an empty string by String.Format, while a template naming {1} or higher throws
        /// FormatException because only one argument is supplied.
        /// </summary>
        public static string GetEX_REGISTER_PROVIDERCAUSE_Cause(System.Object arg0)
        {
            // The IFormatProvider overload is used so that formattable arguments follow the
            // current thread culture rather than the invariant one.
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_REGISTER_PROVIDERCAUSE_Cause, arg0);
        } 
		
		/// <summary>
		/// Unlike most regions, the remedy text is also formatted and takes its own argument,
		/// independent of the one given to the cause.
		/// </summary>
		public static string GetEX_REGISTER_PROVIDERCAUSE_ToDo(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_REGISTER_PROVIDERCAUSE_ToDo, arg0);
        }
		#endregion

        #region EX_PROVIDER_NOT_REGISTERED_CAUSE1
        /// <summary>
        /// Distinct from the EX_PROVIDER_NOT_REGISTERED_CAUSE region further down. The two return
        /// different ids and read different HubManager members, so using the wrong one changes both
        /// the id and the wording.
        /// </summary>
        public static string EX_PROVIDER_NOT_REGISTERED_CAUSE1_Id
        {
            get
            {
                return "CBP50008";
            }
        }

        public static string GetEX_PROVIDER_NOT_REGISTERED_CAUSE1_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_PROVIDER_NOT_REGISTERED_CAUSE1_Cause, arg0);
        } 
		
		/// <summary>
		/// Returned without String.Format, so any braces in the HubManager text reach the caller
		/// literally instead of being treated as placeholders.
		/// </summary>
		public static string EX_PROVIDER_NOT_REGISTERED_CAUSE1_ToDo
        {
            get
            {
                return HubManager.EX_PROVIDER_NOT_REGISTERED_CAUSE1_ToDo;
            }
        }
		#endregion

        #region NoCurrentHubServiceNotStarted
        /// <summary>
        /// This region has no formatted member. Its id, cause and remedy are all plain reads that
        /// take no argument.
        /// </summary>
        public static string NoCurrentHubServiceNotStarted_Id
        {
            get
            {
                return "CBP50012";
            }
        }

        /// <summary>
        /// Read from HubManager on each access; no copy is kept here, so the value is whatever
        /// HubManager returns at call time.
        /// </summary>
        public static string NoCurrentHubServiceNotStarted_Cause
        {
            get
            {
                return HubManager.NoCurrentHubServiceNotStarted_Cause;
            }
        }
		
		public static string NoCurrentHubServiceNotStarted_ToDo
        {
            get
            {
                return HubManager.NoCurrentHubServiceNotStarted_ToDo;
            }
        }
		#endregion

        #region SERVICE_DESCRIPTION_ERROR
        public static string SERVICE_DESCRIPTION_ERROR_Id
        {
            get
            {
                return "CBP50200";
            }
        }

        /// <summary>
        /// CultureInfo.CurrentCulture decides how a formattable arg0 is written. For example, the
        /// decimal 1.5 appears as "1.5" under an English culture and "1,5" under a French one.
        /// </summary>
        public static string GetSERVICE_DESCRIPTION_ERROR_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_DESCRIPTION_ERROR_Cause, arg0);
        } 
		
		public static string SERVICE_DESCRIPTION_ERROR_ToDo
        {
            get
            {
                return HubManager.SERVICE_DESCRIPTION_ERROR_ToDo;
            }
        }
		#endregion

        #region SERVICE_DESCRIPTION_ProviderError
        public static string SERVICE_DESCRIPTION_ProviderError_Id
        {
            get
            {
                return "CBP50201";
            }
        }

        /// <summary>
        /// One argument for the cause. The remedy below is formatted separately, so the caller
        /// supplies a value to each call.
        /// </summary>
        public static string GetSERVICE_DESCRIPTION_ProviderError_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_DESCRIPTION_ProviderError_Cause, arg0);
        } 
		
		/// <summary>
		/// arg0 fills {0} of the remedy template. This is independent of the value passed to the
		/// cause method, though both may be the same object.
		/// </summary>
		public static string GetSERVICE_DESCRIPTION_ProviderError_ToDo(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_DESCRIPTION_ProviderError_ToDo, arg0);
        }
		#endregion

        #region SERVICE_LOCATOR_FAILED
        public static string SERVICE_LOCATOR_FAILED_Id
        {
            get
            {
                return "CBP50202";
            }
        }

        /// <summary>
        /// Like the other single-argument causes, a null arg0 yields an empty slot rather than an
        /// exception, as long as the HubManager template itself is not null.
        /// </summary>
        public static string GetSERVICE_LOCATOR_FAILED_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_LOCATOR_FAILED_Cause, arg0);
        } 
		
		public static string SERVICE_LOCATOR_FAILED_ToDo
        {
            get
            {
                return HubManager.SERVICE_LOCATOR_FAILED_ToDo;
            }
        }
		#endregion

        #region SERVICE_NOT_FOUND
        public static string SERVICE_NOT_FOUND_Id
        {
            get
            {
                return "CBP50203";
            }
        }

        /// <summary>
        /// arg0 is inserted through its ToString (or IFormattable) result. A type without a useful
        /// ToString shows its type name in the message.
        /// </summary>
        public static string GetSERVICE_NOT_FOUND_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_NOT_FOUND_Cause, arg0);
        } 
		
		public static string SERVICE_NOT_FOUND_ToDo
        {
            get
            {
                return HubManager.SERVICE_NOT_FOUND_ToDo;
            }
        }
		#endregion

        #region SERVICE_GET_WHILE_HUB_STOPPING
        /// <summary>
        /// The whole region takes no arguments. Id, cause and remedy are all fixed texts.
        /// </summary>
        public static string SERVICE_GET_WHILE_HUB_STOPPING_Id
        {
            get
            {
                return "CBP50205";
            }
        }

        /// <summary>
        /// Plain property: no placeholder filling happens, so the text is passed through exactly as
        /// HubManager supplies it.
        /// </summary>
        public static string SERVICE_GET_WHILE_HUB_STOPPING_Cause
        {
            get
            {
                return HubManager.SERVICE_GET_WHILE_HUB_STOPPING_Cause;
            }
        }
		
		public static string SERVICE_GET_WHILE_HUB_STOPPING_ToDo
        {
            get
            {
                return HubManager.SERVICE_GET_WHILE_HUB_STOPPING_ToDo;
            }
        }
		#endregion

        #region SERVICE_IMPL_NOT_FOUND_CAUSE
        public static string SERVICE_IMPL_NOT_FOUND_CAUSE_Id
        {
            get
            {
                return "CBP50206";
            }
        }

        /// <summary>
        /// Two-argument template in which arg0 fills {0} and arg1 fills {1}. With arg0 "A" and arg1
        /// "B", a template "{0} for {1}" yields "A for B", and swapping the arguments swaps their
        /// positions in the text.
        /// </summary>
        public static string GetSERVICE_IMPL_NOT_FOUND_CAUSE_Cause(System.Object arg0, System.Object arg1)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_IMPL_NOT_FOUND_CAUSE_Cause, arg0, arg1);
        } 
		
		public static string SERVICE_IMPL_NOT_FOUND_CAUSE_ToDo
        {
            get
            {
                return HubManager.SERVICE_IMPL_NOT_FOUND_CAUSE_ToDo;
            }
        }
		#endregion

        #region HUBNAME_NOT_NULL
        /// <summary>
        /// Another region with no formatted members. All three texts are fixed.
        /// </summary>
        public static string HUBNAME_NOT_NULL_Id
        {
            get
            {
                return "CBP50207";
            }
        }

        public static string HUBNAME_NOT_NULL_Cause
        {
            get
            {
                return HubManager.HUBNAME_NOT_NULL_Cause;
            }
        }
		
		public static string HUBNAME_NOT_NULL_ToDo
        {
            get
            {
                return HubManager.HUBNAME_NOT_NULL_ToDo;
            }
        }
		#endregion

        #region OnLazyCreateService_CAUSE
        public static string OnLazyCreateService_CAUSE_Id
        {
            get
            {
                return "CBP50208";
            }
        }

        /// <summary>
        /// Two placeholders, filled in order. Either argument may be null and is then written as an
        /// empty string.
        /// </summary>
        public static string GetOnLazyCreateService_CAUSE_Cause(System.Object arg0, System.Object arg1)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.OnLazyCreateService_CAUSE_Cause, arg0, arg1);
        } 
		
		public static string OnLazyCreateService_CAUSE_ToDo
        {
            get
            {
                return HubManager.OnLazyCreateService_CAUSE_ToDo;
            }
        }
		#endregion

        #region SERVICE_START_EX_CAUSE
        public static string SERVICE_START_EX_CAUSE_Id
        {
            get
            {
                return "CBP50210";
            }
        }

        /// <summary>
        /// Single-argument cause with a plain remedy, the most common shape in this class.
        /// </summary>
        public static string GetSERVICE_START_EX_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_START_EX_CAUSE_Cause, arg0);
        } 
		
		public static string SERVICE_START_EX_CAUSE_ToDo
        {
            get
            {
                return HubManager.SERVICE_START_EX_CAUSE_ToDo;
            }
        }
		#endregion

        #region SERVICE_FAIL_WHILE_STOPPING
        public static string SERVICE_FAIL_WHILE_STOPPING_Id
        {
            get
            {
                return "CBP50212";
            }
        }

        /// <summary>
        /// The remedy for this condition is a fixed text, so only the cause reflects the value
        /// passed in.
        /// </summary>
        public static string GetSERVICE_FAIL_WHILE_STOPPING_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_FAIL_WHILE_STOPPING_Cause, arg0);
        } 
		
		public static string SERVICE_FAIL_WHILE_STOPPING_ToDo
        {
            get
            {
                return HubManager.SERVICE_FAIL_WHILE_STOPPING_ToDo;
            }
        }
		#endregion

        #region SERVICE_DEFINED_MORE_THAN_ONE_CAUSE
        public static string SERVICE_DEFINED_MORE_THAN_ONE_CAUSE_Id
        {
            get
            {
                return "CBP50213";
            }
        }

        /// <summary>
        /// arg0 fills the sole placeholder of the cause. The remedy property beside it takes
        /// nothing.
        /// </summary>
        public static string GetSERVICE_DEFINED_MORE_THAN_ONE_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_DEFINED_MORE_THAN_ONE_CAUSE_Cause, arg0);
        } 
		
		public static string SERVICE_DEFINED_MORE_THAN_ONE_CAUSE_ToDo
        {
            get
            {
                return HubManager.SERVICE_DEFINED_MORE_THAN_ONE_CAUSE_ToDo;
            }
        }
		#endregion

        #region SERVICE_IMPL_LOAD_ERROR
        public static string SERVICE_IMPL_LOAD_ERROR_Id
        {
            get
            {
                return "CBP50216";
            }
        }

        /// <summary>
        /// The cause is formatted with arg0 in position {0} as usual. The matching remedy below
        /// uses a different slot.
        /// </summary>
        public static string GetSERVICE_IMPL_LOAD_ERROR_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_IMPL_LOAD_ERROR_Cause, arg0);
        } 
		
		/// <summary>
		/// Only arg1 is accepted, and null is passed first, so the caller's value fills {1} and any
		/// {0} in the template renders empty. With arg1 = "X", a template "{0}see {1}" becomes "see
		/// X".
		/// </summary>
		public static string GetSERVICE_IMPL_LOAD_ERROR_ToDo(System.Object arg1)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICE_IMPL_LOAD_ERROR_ToDo, null, arg1);
        }
		#endregion

        #region SERVICEFACTORY_CREATE_ERROR
        public static string SERVICEFACTORY_CREATE_ERROR_Id
        {
            get
            {
                return "CBP50217";
            }
        }

        public static string GetSERVICEFACTORY_CREATE_ERROR_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICEFACTORY_CREATE_ERROR_Cause, arg0);
        } 
		
		/// <summary>
		/// Same null-first pattern as GetSERVICE_IMPL_LOAD_ERROR_ToDo. The caller's value lands in
		/// {1}, and the template must not reference an index above 1 or String.Format throws
		/// FormatException.
		/// </summary>
		public static string GetSERVICEFACTORY_CREATE_ERROR_ToDo(System.Object arg1)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.SERVICEFACTORY_CREATE_ERROR_ToDo, null, arg1);
        }
		#endregion

        #region VAR_REPLACEMENT_ERROR
        public static string VAR_REPLACEMENT_ERROR_Id
        {
            get
            {
                return "CBP50400";
            }
        }

        /// <summary>
        /// arg0 fills {0} of the cause. The remedy for this region is fixed text.
        /// </summary>
        public static string GetVAR_REPLACEMENT_ERROR_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.VAR_REPLACEMENT_ERROR_Cause, arg0);
        } 
		
		public static string VAR_REPLACEMENT_ERROR_ToDo
        {
            get
            {
                return HubManager.VAR_REPLACEMENT_ERROR_ToDo;
            }
        }
		#endregion

        #region EX_CIRCULAR_REFERENCE_CAUSE
        public static string EX_CIRCULAR_REFERENCE_CAUSE_Id
        {
            get
            {
                return "CBP50401";
            }
        }

        /// <summary>
        /// Single-argument cause. A template containing a literal brace must escape it as {{ or }},
        /// or String.Format throws FormatException.
        /// </summary>
        public static string GetEX_CIRCULAR_REFERENCE_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_CIRCULAR_REFERENCE_CAUSE_Cause, arg0);
        } 
		
		public static string EX_CIRCULAR_REFERENCE_CAUSE_ToDo
        {
            get
            {
                return HubManager.EX_CIRCULAR_REFERENCE_CAUSE_ToDo;
            }
        }
		#endregion

        #region EX_EVALUATOR_VAR_ISNULL_CAUSE
        public static string EX_EVALUATOR_VAR_ISNULL_CAUSE_Id
        {
            get
            {
                return "CBP50402";
            }
        }

        public static string GetEX_EVALUATOR_VAR_ISNULL_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_EVALUATOR_VAR_ISNULL_CAUSE_Cause, arg0);
        } 
		
		/// <summary>
		/// Both cause and remedy are formatted here, each with its own single argument in position
		/// {0}.
		/// </summary>
		public static string GetEX_EVALUATOR_VAR_ISNULL_CAUSE_ToDo(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_EVALUATOR_VAR_ISNULL_CAUSE_ToDo, arg0);
        }
		#endregion

        #region EX_INVALID_DEFINENAME_CAUSE
        public static string EX_INVALID_DEFINENAME_CAUSE_Id
        {
            get
            {
                return "CBP50404";
            }
        }

        public static string GetEX_INVALID_DEFINENAME_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_INVALID_DEFINENAME_CAUSE_Cause, arg0);
        } 
		
		/// <summary>
		/// Null occupies index 0 and arg1 index 1, matching the parameter name. A {0} in the remedy
		/// template therefore always comes out empty.
		/// </summary>
		public static string GetEX_INVALID_DEFINENAME_CAUSE_ToDo(System.Object arg1)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_INVALID_DEFINENAME_CAUSE_ToDo, null, arg1);
        }
		#endregion

        #region EX_INVALID_XCONFIGPATH_CAUSE
        public static string EX_INVALID_XCONFIGPATH_CAUSE_Id
        {
            get
            {
                return "CBP50405";
            }
        }

        /// <summary>
        /// arg0 fills {0}. The remedy text is passed through as is.
        /// </summary>
        public static string GetEX_INVALID_XCONFIGPATH_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_INVALID_XCONFIGPATH_CAUSE_Cause, arg0);
        } 
		
		public static string EX_INVALID_XCONFIGPATH_CAUSE_ToDo
        {
            get
            {
                return HubManager.EX_INVALID_XCONFIGPATH_CAUSE_ToDo;
            }
        }
		#endregion

        #region EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE
        public static string EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_Id
        {
            get
            {
                return "CBP50406";
            }
        }

        /// <summary>
        /// One argument for the cause. The remedy is formatted with its own argument below.
        /// </summary>
        public static string GetEX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_Cause, arg0);
        } 
		
		/// <summary>
		/// arg0 fills {0} of the remedy. This is separate from the cause call, so each needs its
		/// own value.
		/// </summary>
		public static string GetEX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_ToDo(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_MEDIAPROVIDER_GIVES_NULLDOCUMENT_CAUSE_ToDo, arg0);
        }
		#endregion

        #region EX_MEDIAPROVIDER_NEEDED_CAUSE
        public static string EX_MEDIAPROVIDER_NEEDED_CAUSE_Id
        {
            get
            {
                return "CBP50407";
            }
        }

        /// <summary>
        /// Single-argument cause, with a remedy that also takes one argument.
        /// </summary>
        public static string GetEX_MEDIAPROVIDER_NEEDED_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_MEDIAPROVIDER_NEEDED_CAUSE_Cause, arg0);
        } 
		
		public static string GetEX_MEDIAPROVIDER_NEEDED_CAUSE_ToDo(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_MEDIAPROVIDER_NEEDED_CAUSE_ToDo, arg0);
        }
		#endregion

        #region EX_NAMESPACE_NOT_EXISTS_CAUSE
        public static string EX_NAMESPACE_NOT_EXISTS_CAUSE_Id
        {
            get
            {
                return "CBP50408";
            }
        }

        /// <summary>
        /// Two placeholders filled in order: arg0 goes into {0} and arg1 into {1}. Passing only one
        /// meaningful value leaves the other slot empty when it is null.
        /// </summary>
        public static string GetEX_NAMESPACE_NOT_EXISTS_CAUSE_Cause(System.Object arg0, System.Object arg1)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_NAMESPACE_NOT_EXISTS_CAUSE_Cause, arg0, arg1);
        } 
		
		public static string EX_NAMESPACE_NOT_EXISTS_CAUSE_ToDo
        {
            get
            {
                return HubManager.EX_NAMESPACE_NOT_EXISTS_CAUSE_ToDo;
            }
        }
		#endregion

        #region EX_NO_DEFINENAME_CAUSE
        public static string EX_NO_DEFINENAME_CAUSE_Id
        {
            get
            {
                return "CBP50409";
            }
        }

        /// <summary>
        /// Here the cause is a plain property while the remedy is formatted, the reverse of most
        /// regions in this class.
        /// </summary>
        public static string EX_NO_DEFINENAME_CAUSE_Cause
        {
            get
            {
                return HubManager.EX_NO_DEFINENAME_CAUSE_Cause;
            }
        }

        /// <summary>
        /// arg0 fills {0} of the remedy text.
        /// </summary>
        public static string GetEX_NO_DEFINENAME_CAUSE_ToDo(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_NO_DEFINENAME_CAUSE_ToDo, arg0);
        }
		#endregion

        #region EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE
        public static string EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_Id
        {
            get
            {
                return "CBP50410";
            }
        }

        /// <summary>
        /// arg0 fills {0}, and the remedy is a fixed text.
        /// </summary>
        public static string GetEX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_Cause, arg0);
        } 
		
		public static string EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_ToDo
        {
            get
            {
                return HubManager.EX_PROTOCOL_NOT_YET_REGISTERED_CAUSE_ToDo;
            }
        }
		#endregion

        #region EX_PROVIDER_NOT_REGISTERED_CAUSE
        public static string EX_PROVIDER_NOT_REGISTERED_CAUSE_Id
        {
            get
            {
                return "CBP50411";
            }
        }

        /// <summary>
        /// Reads a different HubManager member than GetEX_PROVIDER_NOT_REGISTERED_CAUSE1_Cause,
        /// though both take one argument.
        /// </summary>
        public static string GetEX_PROVIDER_NOT_REGISTERED_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_PROVIDER_NOT_REGISTERED_CAUSE_Cause, arg0);
        } 
		
		public static string EX_PROVIDER_NOT_REGISTERED_CAUSE_ToDo
        {
            get
            {
                return HubManager.EX_PROVIDER_NOT_REGISTERED_CAUSE_ToDo;
            }
        }
		#endregion

        #region EX_RESERVED_PROTOCOL_CAUSE
        public static string EX_RESERVED_PROTOCOL_CAUSE_Id
        {
            get
            {
                return "CBP50412";
            }
        }

        public static string GetEX_RESERVED_PROTOCOL_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_RESERVED_PROTOCOL_CAUSE_Cause, arg0);
        } 
		
		/// <summary>
		/// Null-first pattern again: only arg1 is used, and it goes into {1} of the remedy
		/// template.
		/// </summary>
		public static string GetEX_RESERVED_PROTOCOL_CAUSE_ToDo(System.Object arg1)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_RESERVED_PROTOCOL_CAUSE_ToDo, null, arg1);
        }
		#endregion

        #region EX_ROOTPATH_CANNOT_BE_CHANGED
        public static string EX_ROOTPATH_CANNOT_BE_CHANGED_Id
        {
            get
            {
                return "CBP50413";
            }
        }

        /// <summary>
        /// Both texts for this condition are fixed, and the region takes no arguments at all.
        /// </summary>
        public static string EX_ROOTPATH_CANNOT_BE_CHANGED_Cause
        {
            get
            {
                return HubManager.EX_ROOTPATH_CANNOT_BE_CHANGED_Cause;
            }
        }

        public static string EX_ROOTPATH_CANNOT_BE_CHANGED_ToDo
        {
            get
            {
                return HubManager.EX_ROOTPATH_CANNOT_BE_CHANGED_ToDo;
            }
        }
		#endregion

        #region EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE
        public static string EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_Id
        {
            get
            {
                return "CBP50414";
            }
        }

        /// <summary>
        /// Single-argument cause with a plain remedy.
        /// </summary>
        public static string GetEX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_Cause, arg0);
        } 
		
		public static string EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_ToDo
        {
            get
            {
                return HubManager.EX_ROUTINGTABLE_ALREADY_REGISTERED_CAUSE_ToDo;
            }
        }
		#endregion

        #region EX_UNKNOWN_PROTOCOL_CAUSE
        public static string EX_UNKNOWN_PROTOCOL_CAUSE_Id
        {
            get
            {
                return "CBP50415";
            }
        }

        /// <summary>
        /// Two values are inserted, arg0 into {0} and arg1 into {1}. Their order must match the
        /// template's intent.
        /// </summary>
        public static string GetEX_UNKNOWN_PROTOCOL_CAUSE_Cause(System.Object arg0, System.Object arg1)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_UNKNOWN_PROTOCOL_CAUSE_Cause, arg0, arg1);
        } 
		
		public static string EX_UNKNOWN_PROTOCOL_CAUSE_ToDo
        {
            get
            {
                return HubManager.EX_UNKNOWN_PROTOCOL_CAUSE_ToDo;
            }
        }
		#endregion

        #region EX_XML_CORRUPTED_CAUSE
        public static string EX_XML_CORRUPTED_CAUSE_Id
        {
            get
            {
                return "CBP50416";
            }
        }

        /// <summary>
        /// arg0 fills {0}. The remedy text is not formatted.
        /// </summary>
        public static string GetEX_XML_CORRUPTED_CAUSE_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.EX_XML_CORRUPTED_CAUSE_Cause, arg0);
        } 
		
		public static string EX_XML_CORRUPTED_CAUSE_ToDo
        {
            get
            {
                return HubManager.EX_XML_CORRUPTED_CAUSE_ToDo;
            }
        }
		#endregion

        #region EX_EVALUATE_RECURSIVE
        public static string EX_EVALUATE_RECURSIVE_Id
        {
            get
            {
                return "CBP50417";
            }
        }

        /// <summary>
        /// A fixed cause text with no placeholders, read from HubManager on each access.
        /// </summary>
        public static string EX_EVALUATE_RECURSIVE_Cause
        {
            get
            {
                return HubManager.EX_EVALUATE_RECURSIVE_Cause;
            }
        }
		
		public static string EX_EVALUATE_RECURSIVE_ToDo
        {
            get
            {
                return HubManager.EX_EVALUATE_RECURSIVE_ToDo;
            }
        }
		#endregion

        #region HubNameAlreadyExists
        public static string HubNameAlreadyExists_Id
        {
            get
            {
                return "CBP50418";
            }
        }

        /// <summary>
        /// Single-argument cause. The matching remedy property takes nothing.
        /// </summary>
        public static string GetHubNameAlreadyExists_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.HubNameAlreadyExists_Cause, arg0);
        } 
		
		public static string HubNameAlreadyExists_ToDo
        {
            get
            {
                return HubManager.HubNameAlreadyExists_ToDo;
            }
        }
		#endregion

        #region HubNameIsNotUnique
        public static string HubNameIsNotUnique_Id
        {
            get
            {
                return "CBP50419";
            }
        }

        /// <summary>
        /// arg0 fills {0} of the cause. Its pairing with a fixed remedy follows the common shape of
        /// this class.
        /// </summary>
        public static string GetHubNameIsNotUnique_Cause(System.Object arg0)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.HubNameIsNotUnique_Cause, arg0);
        } 
		
		public static string HubNameIsNotUnique_ToDo
        {
            get
            {
                return HubManager.HubNameIsNotUnique_ToDo;
            }
        }
		#endregion

        #region ServiceDoesNotMatchImplementation
        public static string ServiceDoesNotMatchImplementation_Id
        {
            get
            {
                return "CBP50420";
            }
        }

        /// <summary>
        /// Two arguments in order, filling {0} and {1}. A null in either position is written as an
        /// empty string.
        /// </summary>
        public static string GetServiceDoesNotMatchImplementation_Cause(System.Object arg0, System.Object arg1)
        {
            return String.Format(CultureInfo.CurrentCulture, HubManager.ServiceDoesNotMatchImplementation_Cause, arg0, arg1);
        } 
		
		public static string ServiceDoesNotMatchImplementation_ToDo
        {
            get
            {
                return HubManager.ServiceDoesNotMatchImplementation_ToDo;
            }
        }
		#endregion

    }
}
