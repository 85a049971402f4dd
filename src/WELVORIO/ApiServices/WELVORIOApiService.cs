/*
 * Wraps each call to the HR backend as a method that builds a CustomRequest, nests its payload in
 * the double-wrapped dataset shape the server expects, sends it with Api.ExecuteAsync and unwraps
 * the reply into an ApiResponse. When the transport call fails, only the transport ErrorMessage is
 * passed on. When it succeeds, the server's own per-row flag (such as LoginSuccesYN or
 * SetSuccesYN) usually becomes IsSuccess. Most request bodies read language, username and company
 * code from IAppPreferences at call time, so those values must be set before such calls. CheckApi
 * caches whichever ping path answered in ServiceConstants.CheckAPICurrent, a value shared across
 * all calls. GetAttachments chains GetLeaveDetail with one GetLeaveAttachments call per detail
 * row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;
using WELVORIO.ApiServices.Api;
using WELVORIO.ApiServices.Requests;
using WELVORIO.ApiServices.Resources;
using WELVORIO.ApiServices.Responses;
using WELVORIO.Languages;
using WELVORIO.Models;
using WELVORIO.Utilities;
using WELVORIO.Utilities.DeviceHelper;

namespace WELVORIO.ApiServices
{
    /// <summary>
    /// Each public method maps to one server endpoint; the private ones GetLeaveDetail and
    /// GetLeaveAttachments only feed GetAttachments.
    /// </summary>
    internal class WELVORIOApiService : BaseService, IHRBApiService
    {
        /// <summary>
        /// Supplies LanCd, UsrCd and CoCd for most request bodies, and the stored password that
        /// ChangePassword sends as the old one and replaces on success.
        /// </summary>
        readonly IAppPreferences _appPreferences;
        /// <summary>
        /// Read only in GetLeaveOverview, for the translated labels of the two summary rows it
        /// adds.
        /// </summary>
        readonly CommonDI _commonDI;

        /// <summary>
        /// The api instance goes to the base class, and every request below is sent through the
        /// inherited Api member.
        /// </summary>
        public WELVORIOApiService(WELVORIOApi api, IAppPreferences appPreferences, CommonDI commonDI) : base(api)
        {
            _appPreferences = appPreferences;
            _commonDI = commonDI;
        }

        /// <summary>
        /// Sends the credentials as the single row of ttLogonUser; the username and password are
        /// not written to preferences here.
        /// </summary>
        public async Task<ApiResponse<LogonUserResource>> Login(string username, string password)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserLogin", HttpMethod.Post);

            customRequest.AddBody(new LoginWrapperRequest
            {
                dsLogonUser = new LoginWrapper2Request
                {
                    ttLogonUser = new List<LoginRequest>
                    {
                        new LoginRequest
                        {
                            UsrCd = username,
                            PassWord = password
                        }
                    }
                }
            });

            // This call passes no ip and port, unlike the ping calls in CheckApi.
            var response = await Api.ExecuteAsync<LogonUserWapperResource>(customRequest);

            // IsSuccess here means only that the transport call worked; whether the login was
            // accepted is decided by the row the server returns.
            if (response.IsSuccess)
            {
                // The reply is nested twice under dsLogonUser, and only its first row is read; if
                // that list is empty, First() throws, and nothing in this method catches it.
                var user = response.Response.dsLogonUser.dsLogonUser.ttLogonUser.First();
                return new ApiResponse<LogonUserResource>
                {
                    IsSuccess = user.LoginSuccesYN,
                    ErrorMessage = user.ErrMess,
                    Response = user
                };

            }

            // On transport failure the response carries no user and IsSuccess stays at its
            // default.
            return new ApiResponse<LogonUserResource>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Returns true only when a ping reply reports PingStatus true; any exception, missing
        /// reply or missing body gives false.
        /// </summary>
        public async Task<bool> CheckApi(string ip, string port)
        {
            try
            {
                ApiResponse<CheckApiResource> response = null;

                // With no cached path both candidates are probed, and the one that answers is
                // stored so that later calls skip the probing.
                if (string.IsNullOrEmpty(ServiceConstants.CheckAPICurrent))
                {
                    try
                    {
                        // The shorter ping path is tried first. The longer path under
                        // BelraRaService is only tried when the first one gives no response body.
                        var customRequest = new CustomRequest("/BelraRa/rest/_oeping", HttpMethod.Get);

                        response = await Api.ExecuteAsync<CheckApiResource>(customRequest, ip, port);

                        // A null response or one without a body counts as no answer from the short
                        // path.
                        if (response == null || response.Response == null)
                        {
                            customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/_oeping", HttpMethod.Get);

                            response = await Api.ExecuteAsync<CheckApiResource>(customRequest, ip, port);

                            // If response itself is null here, the property access throws and the
                            // inner catch returns false; a null body returns false directly, and
                            // in both cases nothing is cached.
                            if (response.Response == null)
                                return false;

                            // Caching is done before PingStatus is checked, so a path that answers
                            // with PingStatus false is still stored.
                            ServiceConstants.CheckAPICurrent = "/BelraRa/rest/BelraRaService/_oeping";
                        }
                        else
                        {
                            ServiceConstants.CheckAPICurrent = "/BelraRa/rest/_oeping";
                        }
                    }
                    catch (Exception)
                    {
                        // A failure while probing leaves CheckAPICurrent empty, so the next call
                        // probes both paths again.
                        return false;
                    }
                }
                else
                {
                    // A cached path is pinged as it is.
                    response = await Api.ExecuteAsync<CheckApiResource>(new CustomRequest(ServiceConstants.CheckAPICurrent, HttpMethod.Get), ip, port);
                }

                // Reached with a body from whichever path was probed or cached; the null check
                // covers the cached branch, which has no fallback.
                if (response != null)
                {
                    // The null-conditional chain turns a missing AppServerStatus into false
                    // instead of an exception; for example, a body without AppServerStatus
                    // compares null with true and yields false.
                    return response.Response?.AppServerStatus?.PingStatus == true;
                }
            }
            catch (Exception) { }

            // Reached when the response was null or when the outer catch swallowed an exception
            // from the cached-path call.
            return false;
        }

        /// <summary>
        /// Asks the server to send a password mail; the result row's MailSentSuccesYN becomes
        /// IsSuccess.
        /// </summary>
        public async Task<ApiResponse<ForgotResource>> ForgotPassword(string username)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_ForgotPassword", HttpMethod.Post);

            customRequest.AddBody(new ForgotWrapperRequest
            {
                dsForgotPassword = new ForgotWrapper2Request
                {
                    ttForgotPassword = new List<ForgotRequest> {
                        new ForgotRequest {
                            // LanCd is sent along with UsrCd, both placed in the only row of
                            // ttForgotPassword.
                            UsrCd = username,
                            LanCd = _appPreferences.Language
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<ForgotWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // As in Login, only the first returned row is read, and an empty list makes
                // First() throw.
                var forgot = response.Response.dsForgotPassword.dsForgotPassword.ttForgotPassword.First();
                return new ApiResponse<ForgotResource>
                {
                    IsSuccess = forgot.MailSentSuccesYN,
                    ErrorMessage = forgot.ErrMess,
                    Response = forgot
                };
            }

            return new ApiResponse<ForgotResource>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Requests a translation for every entry in the AppWords enumeration, in the language
        /// currently stored in preferences.
        /// </summary>
        public async Task<ApiResponse<List<TranslateWordResource>>> TranslateWords()
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_TranslateWord", HttpMethod.Post);
            // One request row is built for each entry returned by EnumToList, with its Value sent
            // as WrdNr.
            var appWords = Common.EnumToList<AppWords>();

            customRequest.AddBody(new TranslateWordWrapperRequest
            {
                ttWord = appWords.Select(i => new TranslateWordRequest
                {
                    LanCd = _appPreferences.Language,
                    WrdNr = i.Value
                }).ToList()
            });

            var response = await Api.ExecuteAsync<TranslateWordWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // Each returned word is copied field by field into a new TranslateWordResource, so
                // the list handed back is separate from the deserialized one.
                var words = response.Response.dsWord.dsWord.ttWord.Select(i => new TranslateWordResource
                {
                    LanCd = i.LanCd,
                    Extra = i.Extra,
                    ShortYN = i.ShortYN,
                    WordDescr = i.WordDescr,
                    WordNr = i.WordNr
                }).ToList();

                // IsSuccess is true for any transport success, even when the server returns no
                // words; a null ttWord would throw in Select before this point.
                return new ApiResponse<List<TranslateWordResource>>
                {
                    IsSuccess = true,
                    Response = words
                };
            }

            return new ApiResponse<List<TranslateWordResource>>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Same pattern as TranslateWords, but for the Messages enumeration, with each entry's
        /// Value sent as MessNr.
        /// </summary>
        public async Task<ApiResponse<List<TranslateMessResource>>> TranslateMessages()
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_TranslateMess", HttpMethod.Post);
            var messages = Common.EnumToList<Messages>();

            customRequest.AddBody(new TranslateMessWrapperRequest
            {
                ttMess = messages.Select(i => new TranslateMessRequest
                {
                    LanCd = _appPreferences.Language,
                    MessNr = i.Value
                }).ToList()
            });

            var response = await Api.ExecuteAsync<TranslateMessWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // Unlike TranslateWords, the deserialized ttMess list is returned as is, with no
                // copy and no null replacement.
                var mess = response.Response.dsMess.dsMess.ttMess;

                return new ApiResponse<List<TranslateMessResource>>
                {
                    IsSuccess = true,
                    Response = mess
                };
            }

            return new ApiResponse<List<TranslateMessResource>>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Fetches the languages offered for the current session; the request uses a single
        /// ttUserData level rather than the double wrapper used elsewhere.
        /// </summary>
        public async Task<ApiResponse<List<LanguageListResource>>> GetLanguages()
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_SessionLanguagesGet", HttpMethod.Post);

            customRequest.AddBody(new LanguageListWapperRequest
            {
                ttUserData = new List<LanguageListRequest> {
                    new LanguageListRequest {
                        // The current language, user and company identify the session to the
                        // server.
                        LanCd = _appPreferences.Language,
                        UsrCd = _appPreferences.Username,
                        CoCd = _appPreferences.CompanyCode
                    }
                }
            });

            var response = await Api.ExecuteAsync<LanguageListWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // Only LanCd and Descr are copied from each returned language.
                var lang = response.Response.dsSessionLanguages.dsSessionLanguages.ttLanguage.Select(i => new LanguageListResource
                {
                    LanCd = i.LanCd,
                    Descr = i.Descr
                }).ToList();

                return new ApiResponse<List<LanguageListResource>>
                {
                    IsSuccess = true,
                    Response = lang
                };
            }

            return new ApiResponse<List<LanguageListResource>>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Changes the password of the user held in preferences; the old password sent is the one
        /// stored in preferences, not one entered by the caller.
        /// </summary>
        public async Task<ApiResponse<ChangePasswordResource>> ChangePassword(string newPassword)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserChangePassword", HttpMethod.Post);

            customRequest.AddBody(new ChangePasswordWrapperRequest
            {
                dsChangePassword = new ChangePasswordWrapper2Request
                {
                    ttChangePassword = new List<ChangePasswordRequest>
                    {
                        new ChangePasswordRequest
                        {
                            // UsrCd, CoCd and OldPassword all come from preferences, so they must
                            // match the logged-in account for the server to accept the change.
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode,
                            OldPassword = _appPreferences.Password,
                            NewPassword = newPassword
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<ChangePasswordWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                var changePassword = response.Response.dsChangePassword.dsChangePassword.ttChangePassword.First();

                // Preferences are only updated when the server confirms the change, so a rejected
                // change leaves the stored password as it was.
                if (changePassword.SetSuccesYN)
                {
                    // The stored value is the NewPassword echoed back in the reply row, not the
                    // newPassword argument.
                    _appPreferences.Password = changePassword.NewPassword;
                }

                return new ApiResponse<ChangePasswordResource>
                {
                    IsSuccess = changePassword.SetSuccesYN,
                    ErrorMessage = changePassword.ErrMess,
                    Response = changePassword
                };
            }

            return new ApiResponse<ChangePasswordResource>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Loads the profile of the current user and company.
        /// </summary>
        public async Task<ApiResponse<GetProfileResource>> GetProfile()
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserDataGet", HttpMethod.Post);

            customRequest.AddBody(new GetProfileWrapperRequest
            {
                dsUserData = new GetProfileWrapper2Request
                {
                    ttUserData = new List<GetProfileRequest>
                    {
                        new GetProfileRequest
                        {
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<GetProfileWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // Only the first returned row is used.
                var getProfile = response.Response.dsUserData.dsUserData.ttUserData.First();

                // This endpoint has no success flag, so an empty or null ErrMess counts as
                // success; for example, ErrMess "" gives IsSuccess true, while any message text
                // gives false.
                return new ApiResponse<GetProfileResource>
                {
                    IsSuccess = string.IsNullOrEmpty(getProfile.ErrMess),
                    ErrorMessage = getProfile.ErrMess,
                    Response = getProfile
                };
            }

            return new ApiResponse<GetProfileResource>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Saves the caller's profile object after stamping it with the current language and
        /// username.
        /// </summary>
        public async Task<ApiResponse<SetProfileResource>> SetProfile(SetProfileRequest profileData)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserDataSet", HttpMethod.Post);

            // These two assignments change the caller's SetProfileRequest object, so the caller
            // sees the overwritten LanCd and UsrCd afterwards; CoCd is left as the caller set it.
            profileData.LanCd = _appPreferences.Language;
            profileData.UsrCd = _appPreferences.Username;

            customRequest.AddBody(new SetProfileWrapperRequest
            {
                dsUserData = new SetProfileWrapper2Request
                {
                    ttUserData = new List<SetProfileRequest>
                    {
                        profileData
                    }
                }
            });

            var response = await Api.ExecuteAsync<SetProfileWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // The first reply row's SetSuccesYN becomes IsSuccess, and its ErrMess is passed
                // on.
                var setProfile = response.Response.dsUserData.dsUserData.ttUserData.First();

                return new ApiResponse<SetProfileResource>
                {
                    IsSuccess = setProfile.SetSuccesYN,
                    ErrorMessage = setProfile.ErrMess,
                    Response = setProfile
                };
            }

            return new ApiResponse<SetProfileResource>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Lists the current user's leaves for the given filter year.
        /// </summary>
        public async Task<ApiResponse<List<GetUserLeavesResource>>> GetUserLeaves(int filterYear)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserLeavesGet", HttpMethod.Post);

            customRequest.AddBody(new GetUserLeaveWrapperRequest
            {
                dsUserLeaves = new GetUserLeaveWrapper2Request
                {
                    ttUserData = new List<GetUserLeaveRequest>
                    {
                        new GetUserLeaveRequest
                        {
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode,
                            FilterYear = filterYear,
                            LanCd = _appPreferences.Language
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<GetUserLeavesWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // The leaves are read from ttEmployeeleave, one level below the double-nested
                // dsUserLeaves.
                var leaves = response.Response.dsUserLeaves.dsUserLeaves.ttEmployeeleave;

                // A null leave list becomes an empty list, so callers on the success path always
                // receive a list, and ErrorMessage is set to an empty string.
                return new ApiResponse<List<GetUserLeavesResource>>
                {
                    IsSuccess = true,
                    ErrorMessage = "",
                    Response = leaves ?? new List<GetUserLeavesResource>()
                };
            }

            return new ApiResponse<List<GetUserLeavesResource>>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Fetches the attachment rows of one leave record; used only by GetAttachments, which
        /// needs their DocumentSeqNr values.
        /// </summary>
        private async Task<ApiResponse<List<GetLeaveDetailResource>>> GetLeaveDetail(int recordId)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserLeaveDeailGet", HttpMethod.Post);

            customRequest.AddBody(new GetLeaveDetailWrapperRequest
            {
                dsUserLeaveDetail = new GetLeaveDetailWrapper2Request
                {
                    ttUserData = new List<GetLeaveDetailRequest>
                    {
                        new GetLeaveDetailRequest
                        {
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode,
                            RecordId = recordId
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<GetLeaveDetailWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // The rows come from ttEmployeeleaveattach; a null list is replaced by an empty
                // one below, so GetAttachments can enumerate it without a null check.
                var details = response.Response.dsUserLeaveDetail.dsUserLeaveDetail.ttEmployeeleaveattach;

                return new ApiResponse<List<GetLeaveDetailResource>>
                {
                    IsSuccess = true,
                    ErrorMessage = "",
                    Response = details ?? new List<GetLeaveDetailResource>()
                };
            }

            return new ApiResponse<List<GetLeaveDetailResource>>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Runs in two steps: it loads the detail rows for the record, then fetches the content of
        /// each document in parallel.
        /// </summary>
        public async Task<ApiResponse<List<LeaveAttachmentResource>>> GetAttachments(int recordId)
        {
            var leaveDetails = await GetLeaveDetail(recordId);

            if (leaveDetails.IsSuccess)
            {
                // One GetLeaveAttachments call is started per detail row and all are awaited
                // together; for example, three detail rows start three requests, and the results
                // keep the order of the rows.
                var attachments = await Task.WhenAll(leaveDetails.Response.Select(j => GetLeaveAttachments(j.DocumentSeqNr)));

                // IsSuccess is true whenever at least one request was made, whatever each request
                // returned, and false when the record has no detail rows; only the successful
                // fetches end up in Response.
                return new ApiResponse<List<LeaveAttachmentResource>>
                {
                    IsSuccess = attachments.Any(),
                    Response = attachments.Where(j => j.IsSuccess).Select(j => j.Response).ToList()
                };
            }

            return new ApiResponse<List<LeaveAttachmentResource>>
            {
                ErrorMessage = leaveDetails.ErrorMessage
            };
        }

        /// <summary>
        /// Fetches the content of one document by its sequence number, for the current user,
        /// company and language.
        /// </summary>
        private async Task<ApiResponse<LeaveAttachmentResource>> GetLeaveAttachments(int documentSeqNr)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserLeaveDeailAttachContentGet", HttpMethod.Post);

            customRequest.AddBody(new GetLeaveAttachmentWapperRequest
            {
                dsEmployeeleaveattach = new GetLeaveAttachmentWapper1Request
                {
                    ttUserData = new List<GetLeaveAttachmentRequest>
                    {
                        new GetLeaveAttachmentRequest
                        {
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode,
                            FilterDocumentSeqNr = documentSeqNr,
                            LanCd = _appPreferences.Language
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<LeaveAttachmentWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // The inner dataset may be null, and the null-conditional then yields null instead
                // of throwing; FirstOrDefault likewise gives null for an empty list.
                var attachment = response.Response.dsEmployeeleaveattach.dsEmployeeleaveattach?.ttEmployeeleaveattach.FirstOrDefault();

                // A missing attachment turns into IsSuccess false, which GetAttachments uses to
                // filter it out of its result.
                return new ApiResponse<LeaveAttachmentResource>
                {
                    IsSuccess = attachment != null,
                    ErrorMessage = "",
                    Response = attachment
                };
            }

            return new ApiResponse<LeaveAttachmentResource>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Lists the countries for the current language, user and company.
        /// </summary>
        public async Task<ApiResponse<List<CountryResource>>> GetCountries()
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_CountriesGet", HttpMethod.Post);

            customRequest.AddBody(new GetCountryWapperRequest
            {
                dsCountries = new GetCountryWapper2Request
                {
                    ttUserData = new List<GetCountryRequest>
                    {
                        new GetCountryRequest
                        {
                            LanCd = _appPreferences.Language,
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<CountryWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // The inner dsCountries is dereferenced without a null check, and a null ttCountry
                // is returned as null rather than as an empty list.
                var country = response.Response.dsCountries.dsCountries.ttCountry;

                return new ApiResponse<List<CountryResource>>
                {
                    IsSuccess = true,
                    Response = country
                };
            }

            return new ApiResponse<List<CountryResource>>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Searches towns, filtered by country code, post code and town name.
        /// </summary>
        public async Task<ApiResponse<List<TownResource>>> GetTowns(string countryCode, string postCode, string townName)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_TownsGet", HttpMethod.Post);

            customRequest.AddBody(new GetTownWapperRequest
            {
                dsTowns = new GetTownWapper2Request
                {
                    ttUserData = new List<GetTownRequest>
                    {
                        new GetTownRequest
                        {
                            // Each filter that is null or empty is sent as an empty string, so the
                            // body never carries null for FilterCntryCd, FilterPostCd or
                            // FilterTown.
                            LanCd = _appPreferences.Language,
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode,
                            FilterCntryCd = string.IsNullOrEmpty(countryCode) ? "" : countryCode,
                            FilterPostCd = string.IsNullOrEmpty(postCode) ? "" : postCode,
                            FilterTown = string.IsNullOrEmpty(townName) ? "" : townName
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<TownWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // Either a null inner dataset or a null ttTown list ends up as an empty list on
                // the success path.
                var towns = response.Response.dsTowns.dsTowns?.ttTown;

                return new ApiResponse<List<TownResource>>
                {
                    IsSuccess = true,
                    Response = towns ?? new List<TownResource>()
                };
            }

            return new ApiResponse<List<TownResource>>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Lists the leave types for the current language, user and company.
        /// </summary>
        public async Task<ApiResponse<List<GetLeaveTypeResource>>> GetLeaveTypes()
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_LeaveTypesGet", HttpMethod.Post);

            customRequest.AddBody(new GetLeaveTypeWapperRequest
            {
                dsLeaveTypes = new GetLeaveTypeWapper2Request
                {
                    ttUserData = new List<GetLeaveTypeRequest> {
                        new GetLeaveTypeRequest {
                            LanCd = _appPreferences.Language,
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<GetLeaveTypeWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // A null inner dataset or a null ttLeaveType list becomes an empty list below.
                var leaveType = response.Response.dsLeaveTypes.dsLeaveTypes?.ttLeaveType;

                return new ApiResponse<List<GetLeaveTypeResource>>
                {
                    IsSuccess = true,
                    Response = leaveType ?? new List<GetLeaveTypeResource>()
                };
            }

            return new ApiResponse<List<GetLeaveTypeResource>>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Loads the user's news items and attaches to each one its own attachment rows from the
        /// same reply.
        /// </summary>
        public async Task<ApiResponse<List<UserNewsResource>>> GetUserNews()
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserNewsGet", HttpMethod.Post);

            customRequest.AddBody(new UserNewsWapperRequest
            {
                dsUserNews = new UserNewsWapper2Request
                {
                    ttUserData = new List<UserNewsRequest>
                    {
                        new UserNewsRequest
                        {
                            LanCd = _appPreferences.Language,
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<UserNewsWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // News items default to an empty list, so the loop below and the returned list
                // both tolerate a missing dataset.
                var news = response.Response.dsUserNews.dsUserNews?.ttEmployeenews ?? new List<UserNewsResource>();
                // Attachments come back in a flat list next to the news rows and are matched to
                // them by EmployeenewsSeqNr.
                var attachments = response.Response.dsUserNews.dsUserNews?.ttEmployeenewsattach;

                if (attachments != null)
                {
                    foreach (var newsItem in news)
                    {
                        // Each news item gets the attachments with its own sequence number; for
                        // example, item 5 receives every attachment with EmployeenewsSeqNr 5, and
                        // an item with no match gets an empty list. When the attachment list
                        // itself is null, Attachment is left as deserialized.
                        newsItem.Attachment = attachments.Where(j => j.EmployeenewsSeqNr == newsItem.EmployeenewsSeqNr).ToList();
                    }
                }

                return new ApiResponse<List<UserNewsResource>>
                {
                    IsSuccess = true,
                    Response = news
                };
            }

            return new ApiResponse<List<UserNewsResource>>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Deletes one leave record by its id for the current user and company.
        /// </summary>
        public async Task<ApiResponse<LeaveDeleteResource>> LeaveDelete(int recordId)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserLeaveDelete", HttpMethod.Post);

            customRequest.AddBody(new LeaveDeleteWrapperRequest
            {
                dsEmployeeLeave = new LeaveDeleteWrapper2Request
                {
                    ttUserData = new List<LeaveDeleteRequest>
                    {
                        new LeaveDeleteRequest
                        {
                            LanCd = _appPreferences.Language,
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode,
                            RecordId = recordId
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<LeaveDeleteWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // The first row of the reply gives DeleteSuccesYN and ErrMess, and an empty row
                // list makes First() throw.
                var leave = response.Response.dsEmployeeLeave.dsEmployeeLeave.ttUserData.First();

                return new ApiResponse<LeaveDeleteResource>
                {
                    IsSuccess = leave.DeleteSuccesYN,
                    ErrorMessage = leave.ErrMess,
                    Response = leave
                };
            }

            return new ApiResponse<LeaveDeleteResource>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Creates a leave with a single request that carries the user row, the one new leave and
        /// the caller's attachment list together.
        /// </summary>
        public async Task<ApiResponse<NewLeaveResource>> NewLeave(NewLeaveRequest newLeave, List<LeaveAttachmentRequest> attachments)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserLeaveCreate", HttpMethod.Post);

            // The attachments list is placed in ttEmployeeleaveattach as passed, without being
            // copied or checked.
            customRequest.AddBody(new NewLeaveWrapperRequest
            {
                dsEmployeeLeave = new NewLeaveWrapper2Request
                {
                    ttUserData = new List<NewLeaveUserRequest>
                    {
                        new NewLeaveUserRequest
                        {
                            LanCd = _appPreferences.Language,
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode,
                        }
                    },
                    ttEmployeeleave = new List<NewLeaveRequest>
                    {
                        newLeave
                    },
                    ttEmployeeleaveattach = attachments
                }
            });

            var response = await Api.ExecuteAsync<NewLeaveWrapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // CreateSuccesYN from the first reply row becomes IsSuccess.
                var leave = response.Response.dsEmployeeLeave.dsEmployeeLeave.ttUserData.First();

                return new ApiResponse<NewLeaveResource>
                {
                    IsSuccess = leave.CreateSuccesYN,
                    ErrorMessage = leave.ErrMess,
                    Response = leave
                };
            }

            return new ApiResponse<NewLeaveResource>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Loads the per-type leave overview for a year and puts two summary rows in front of the
        /// server's list.
        /// </summary>
        public async Task<ApiResponse<List<LeaveInfoResource>>> GetLeaveOverview(int filterYear)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserLeavesOverviewGet", HttpMethod.Post);

            customRequest.AddBody(new LeaveInfoWapperRequest
            {
                dsUserLeavesOverview = new LeaveInfoWapper2Request
                {
                    ttUserData = new List<LeaveInfoRequest> {
                        new LeaveInfoRequest {
                            LanCd = _appPreferences.Language,
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode,
                            FilterYear = filterYear
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<LeaveInfoWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // The single ttUserData row carries the yearly holiday totals, and the rows used
                // for the table come from ttEmployeeleavesOverview.
                var leave = response.Response.dsUserLeavesOverview.dsUserLeavesOverview?.ttUserData.FirstOrDefault();
                var leaves = response.Response.dsUserLeavesOverview.dsUserLeavesOverview?.ttEmployeeleavesOverview;
                // A missing list is replaced with an empty one so that the inserts below have a
                // list to work on.
                leaves = leaves ?? new List<LeaveInfoResource>();

                // Without the totals row no summary lines are added, and the server's rows are
                // returned alone.
                if(leave != null)
                {
                    // Both inserts go to index 0, so the row inserted second ends up first; for
                    // example, a server list [A, B] becomes [Holidays, RemainingLeaves, A, B]. The
                    // deserialized list itself is modified.
                    leaves.Insert(0, new LeaveInfoResource
                    {
                        LeaveCdText = _commonDI.Language.RemainingLeaves,
                        NbrOfDays = leave.NbrOfHollidaysLeft
                    });

                    leaves.Insert(0, new LeaveInfoResource
                    {
                        LeaveCdText = _commonDI.Language.Holidays,
                        NbrOfDays = leave.NbrOfHollidaysYear
                    });
                }

                return new ApiResponse<List<LeaveInfoResource>>
                {
                    IsSuccess = true,
                    Response = leaves ?? new List<LeaveInfoResource>()
                };
            }

            return new ApiResponse<List<LeaveInfoResource>>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Fetches system data; this is the only POST in the class sent without a body.
        /// </summary>
        public async Task<ApiResponse<SystemDataResource>> GetSystemDataGet()
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_SystemDataGet", HttpMethod.Post);

            var response = await Api.ExecuteAsync<SystemDataWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // Every level is null-conditional, so a missing dataset or an empty ttSysData
                // gives a null Response while IsSuccess stays true.
                SystemDataResource systemData = response.Response?.dsSysData?.dsSysData?.ttSysData.FirstOrDefault();

                return new ApiResponse<SystemDataResource>
                {
                    IsSuccess = true,
                    Response = systemData
                };
            }

            return new ApiResponse<SystemDataResource>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Sets the read status of one news item; the user row and the news row travel as separate
        /// lists in the same dataset.
        /// </summary>
        public async Task<ApiResponse<bool>> SetNewsAsRead(int newsId, bool readStatus)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserNewsSet", HttpMethod.Post);

            customRequest.AddBody(new SetUserNewsWapperRequest
            {
                dsUserNews = new SetUserNewsWapper1Request
                {
                    ttUserData = new List<SetUserNewsRequest> {
                        new SetUserNewsRequest {
                            LanCd = _appPreferences.Language,
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode
                        }
                    },
                    ttEmployeenews = new List<EmployeeNewsRequest> {
                        new EmployeeNewsRequest {
                            RecordId = newsId,
                            ReadYN = readStatus
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<SetUserNewsWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // A missing dataset or row becomes null here, and the ?? false below turns that
                // into failure.
                var setUserNews = response.Response.dsUserNews.dsUserNews?.ttUserData.FirstOrDefault();

                // IsSuccess and Response carry the same flag, and no ErrorMessage is passed on
                // from the row.
                return new ApiResponse<bool>
                {
                    IsSuccess = setUserNews?.SetSuccesYN ?? false,
                    Response = setUserNews?.SetSuccesYN ?? false
                };
            }

            return new ApiResponse<bool>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Deletes one news item by its id for the current user and company.
        /// </summary>
        public async Task<ApiResponse<bool>> DeleteNews(int newsId)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserNewsDelete", HttpMethod.Post);

            customRequest.AddBody(new DeleteUserNewsWapperRequest
            {
                dsUserNews = new DeleteUserNewsWapper1Request
                {
                    ttUserData = new List<DeleteUserNewsRequest>
                    {
                        new DeleteUserNewsRequest
                        {
                            LanCd = _appPreferences.Language,
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode,
                            RecordId = newsId
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<DeleteUserNewsWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // As in SetNewsAsRead, a missing dataset or row turns into false below; here
                // ErrMess is passed on too.
                var deleteUserNews = response.Response.dsUserNews.dsUserNews?.ttUserData.FirstOrDefault();

                return new ApiResponse<bool>
                {
                    IsSuccess = deleteUserNews?.DeleteSuccesYN ?? false,
                    Response = deleteUserNews?.DeleteSuccesYN ?? false,
                    ErrorMessage = deleteUserNews?.ErrMess
                };
            }

            return new ApiResponse<bool>
            {
                ErrorMessage = response.ErrorMessage
            };
        }

        /// <summary>
        /// Registers the device id and its push token with the server for the current user and
        /// company.
        /// </summary>
        public async Task<ApiResponse<bool>> SendToken(string deviceId, string firebaseToken)
        {
            var customRequest = new CustomRequest("/BelraRa/rest/BelraRaService/HR_UserDeviceSet", HttpMethod.Post);

            customRequest.AddBody(new SendTokenWapperRequest
            {
                dsUserDevice = new SendTokenWapper1Request
                {
                    ttUserDevice = new List<SendTokenRequest>
                    {
                        new SendTokenRequest {
                            LanCd = _appPreferences.Language,
                            UsrCd = _appPreferences.Username,
                            CoCd = _appPreferences.CompanyCode,
                            DeviceId = deviceId,
                            FireBaseToken = firebaseToken
                        }
                    }
                }
            });

            var response = await Api.ExecuteAsync<SendTokenWapperResource>(customRequest);

            if (response.IsSuccess)
            {
                // The first row's SetSuccesYN becomes both IsSuccess and Response, and a missing
                // row gives false for both with a null ErrorMessage.
                var tokenInfo = response.Response.dsUserDevice.dsUserDevice?.ttUserDevice.FirstOrDefault();

                return new ApiResponse<bool>
                {
                    IsSuccess = tokenInfo?.SetSuccesYN ?? false,
                    Response = tokenInfo?.SetSuccesYN ?? false,
                    ErrorMessage = tokenInfo?.ErrMess
                };
            }

            return new ApiResponse<bool>
            {
                ErrorMessage = response.ErrorMessage
            };
        }
    }
}
