/*
 * Runs an interactive console client that reads one command line at a time and forwards it to one
 * of three HTTP JSON services. GetMothed splits each line on '/', picks a handler from the
 * upper-cased second field, and passes up to four further fields on as strings. The HBAPI and
 * NKAPI handlers and GetReponse build a JSON body by string concatenation and send it through
 * CreatePostHttpResponse or CreatePostHttpResponse1. They print the text that comes back, then
 * call Read for the next command. Both HTTP helpers report any failure as text starting with "N|"
 * instead of throwing. NKAPI calls need a session token from GetToken first, and the order and FX
 * company calls also need a second token from GetSubToke built on the first.
 */
using System;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace BELMEREL
{
    /// <summary>
    /// Holds the command loop, the menus, the YJ request path and both HTTP helpers. HBAPI and
    /// NKAPI are nested here and call back into its static Read and HTTP methods.
    /// </summary>
    class Program
    {
        /// <summary>
        /// Starts the first prompt. The program ends once the chain of Read calls started here has
        /// unwound.
        /// </summary>
        static void Main(string[] args)
        {
             //=>请求接口部分
            Read();



        }

        #region 方法部分
        /// <summary>
        /// Endpoint for the 悠技 calls. GetYJInfo posts here, and the "YJ" style adds the
        /// Authorization and cache-control headers. The YJ_URL setting, when set, replaces it.
        /// </summary>
        public static string Url= Environment.GetEnvironmentVariable("YJ_URL") ?? @"http://203.0.113.10:3526/api/ds/v1/receive/subscribe";
        /// <summary>
        /// Prompts for one command line and hands it to GetMothed. Every handler calls Read again
        /// when it finishes, so the session continues by recursion rather than by a loop. At the
        /// end of input it returns, and the nested chain unwinds.
        /// </summary>
        public static void Read()
        {
            // Write leaves the cursor after the prompt, so the typed command appears on the same
            // line.
            Console.Write("(base)  dj|:apitools mac$ ");
            string request = Console.ReadLine();
            if (request == null) return;
            GetMothed(request);
        }

        /// <summary>
        /// Routes one command line. The exact texts "|s" and "|A" print the short and long menus,
        /// and anything else is treated as '/'-separated fields. Both texts are matched exactly and
        /// case-sensitively, so "|S" or "|s " falls through to the field parser and, having no '/',
        /// gets the parameter error.
        /// </summary>
        public static void GetMothed(string request)
        {
          

            // The menu and command tests form one chain, so a handled line prints nothing more
            // when the nested Read chain unwinds.
            if (request =="|s")
            {
                
                // The letters shown here are typed as the second '/'-field, for example
                // "/A/BL123", not after the '|'.
                Console.Write("A:海渤--提单号查询          B:海渤--箱号查询       C:海渤--船名航次查询  \n");
                Console.Write("D:宁康--获取箱子大小        E:宁康--获取箱型       F:宁康--获取放箱公司\n");
                Console.Write("G:宁康--获取公司            H:宁康--创建订单       I:悠技--出口预配舱单列表查询\n");
                Console.Write("J:悠技--出口预配舱单详情查询K:悠技--运抵报告查询   L:悠技--出口海关放行\n");
                Console.Write("M:悠技--港区数据查询       \n");

                Read();
            }

            else if (request == "|A")
            {
                // The long menu also lists each letter's parameters, in the order they follow the
                // letter on the command line.
                Console.Write("A:海渤--提单号查询  参数:BillNo \n");
                Console.Write("B:海渤--箱号查询  参数:ContainerNo \n");
                Console.Write("C:海渤--船名航次查询  参数:vslName/voyage \n");
                Console.Write("D:宁康--获取箱子大小 \n");
                Console.Write("E:宁康--获取箱型 \n");
                Console.Write("F:宁康--获取放箱公司\n");
                Console.Write("G:宁康--获取公司 \n");
                Console.Write("H:宁康--创建订单  参数:BillNo \n");
                Console.Write("I:悠技--出口预配舱单列表查询  参数:BillNo \n");
                Console.Write("J:悠技--出口预配舱单详情查询  参数:billNo/vslName/voyage/messageId  \n");
                Console.Write("K:悠技--运抵报告查询  参数:BillNo \n");
                Console.Write("L:悠技--出口海关放行  参数:BillNo \n");
                Console.Write("M:悠技--港区数据查询  参数:BillNo        \n");


               
                Read();
            }
            else
            {

                // Field 0 is whatever precedes the first '/', usually empty, and it is ignored.
                // For "/c/VSL1/001" the split gives ["", "c", "VSL1", "001"], so Len is 4.
                string[] Res = request.Split('/');

                int Len = Res.Length;

                // A line with no '/' gives a single field and no letter, so it goes to the
                // parameter error below.
                if (Len > 1)
                {
                    // Parameters that are not typed stay empty strings rather than null, and
                    // handlers such as CreateOrder test them against "".
                    string Request1 = "";
                    string Request2 = "";
                    string Request3 = "";
                    string Request4 = "";
                    string Token = "";

                    // Upper-casing makes "/a/..." and "/A/..." choose the same handler. The
                    // parameter fields keep the case as typed.
                    string tolls = Res[1].ToUpper();

                    // Each Len test copies one more field. In the example above, Len 4 sets
                    // Request1 to "VSL1" and Request2 to "001", and Request3 and Request4 stay
                    // empty. Fields after the sixth are dropped.
                    if (Len >= 3)
                    {
                        Request1 = Res[2];
                    }

                    if (Len >= 4)
                    {
                        Request2 = Res[3];
                    }
                    if (Len >= 5)
                    {
                        Request3 = Res[4];
                    }
                    if (Len >= 6)
                    {
                        Request4= Res[5];
                    }
                    
                   
                  

                    ////海渤
                    if (tolls == "A")
                    {
                        // Only Request1 is used, as the bill number. Any further fields are
                        // ignored.
                        HBAPI.GetHBBillInfo(Request1);
                    }

                    else if (tolls == "B")
                    {
                        HBAPI.GetContainerInfo(Request1);
                    }
                    else if (tolls == "C")
                    {
                        // Request1 is the vessel name and Request2 the voyage. A missing voyage is
                        // sent as an empty string.
                        HBAPI.GetShipInfo(Request1, Request2);
                    }

                    ///宁康

                    else if (tolls == "D")
                    {
                        // D and E take no parameters and call paths that carry no token.
                        NKAPI.GetContainerSize();
                    }
                    else if (tolls == "E")
                    {
                        NKAPI.GetContainerKinds();
                    }
                    else if (tolls == "F")
                    {
                        // F logs in first. The token is passed on, and the fixed id is sent as the
                        // stubCompanyId used to obtain the second token.
                        Token = NKAPI.GetToken();
                        NKAPI.GetFXCompany(Token, "8508");
                    }
                    else if (tolls == "G")
                    {
                        Token = NKAPI.GetToken();
                        NKAPI.GetCompany(Token);
                    }
                    else if (tolls == "H")
                    {
                        // All four fields are passed on. CreateOrder fetches its own tokens, so no
                        // token is obtained here.
                        NKAPI.CreateOrder(Request1, Request2, Request3, Request4);
                    }
                    // / 悠技API
                    else if (tolls == "I")
                    {
                        string Mothed = "getExPreNewBillInfo";
                        GetReponse(Mothed,Request1,Request2,Request3,Request4);
                    }
                        else if (tolls == "J")
                    {
                        string Mothed = "getExPreNewBillDetail";
                        GetReponse(Mothed, Request1, Request2, Request3, Request4);
                    }
                    else if (tolls == "K")
                    {
                        string Mothed = "getImPackingBillInfo";
                        GetReponse(Mothed, Request1, Request2, Request3, Request4);
                    }
                    else if (tolls == "L")
                    {
                        string Mothed = "出口海关放行";
                        GetReponse(Mothed, Request1, Request2, Request3, Request4);
                    }
                    else if (tolls == "M")
                    {
                        string Mothed = "getMinatoInfo";
                        GetReponse(Mothed, Request1, Request2, Request3, Request4);
                    }
                    else if (tolls == "N")
                    {
                        // N appears in neither menu and sends the same serviceName as L.
                        string Mothed = "出口海关放行";
                        GetReponse(Mothed, Request1, Request2, Request3, Request4);
                    }
                    else
                    {
                        // An unknown letter, including the empty one produced by "//", prints the
                        // error and prompts again.
                        Console.Write("参数错误,请重新输入 \n");
                        Read();
                    }
                }
                else
                {
                    Console.Write("参数错误,请重新输入 \n");
                    Read();
                }
               
            }
           

        }

        /// <summary>
        /// Prints the numbered list only for "F1" or "f1". For any argument, it then waits for one
        /// more console line and prints a separator line.
        /// </summary>
        public static void SelectAPI(string tolls)
        {
            if (tolls == "F1" || tolls == "f1")
            {
                Console.Write("Choose API/  \n");
                Console.Write("1.出口预配舱单列表查询  \n");
                Console.Write("2.出口预配舱单详情查询  \n");
                Console.Write("3.运抵报告查询  \n");
                Console.Write("4.出口海关放行  \n");
                Console.Write("5.港区数据查询  \n");
            }
            string select = Console.ReadLine();
            Console.Write("============================= \n");
        }
        #endregion

        /// <summary>
        /// 海渤开发接口
        /// </summary>
        public class HBAPI
        {
            private static string CUSTOMER = "YOUR_CUSTOMER_CODE";
            private static string keyid = Environment.GetEnvironmentVariable("HB_KEYID") ?? "YOUR_KEY_ID";
            private static string url = Environment.GetEnvironmentVariable("HB_URL") ?? "http://trans.partner-one.example:8011/api/General/PostSDW";
            /// <summary>
            /// Static initializers run in textual order, so strUrl must stay below url, CUSTOMER
            /// and keyid. Otherwise those would still be null and the query would come out as
            /// "?customer=&amp;KeyId=". The URL is fixed when HBAPI is first used, so later changes
            /// to HB_URL or HB_KEYID have no effect.
            /// </summary>
            private static string strUrl = url + "?customer=" + CUSTOMER + "&KeyId=" + keyid;
            /// <summary>
            /// 海渤系统接口
            /// </summary>
            /// <param name="billNo">理单号</param>
            public static void GetHBBillInfo(string billNo)
            {
                // The body is a JSON array holding one object, with the bill number inserted
                // between quotes exactly as typed. The sender literal repeats the text of
                // CUSTOMER, which itself only feeds the query string.
                StringBuilder jsonRequest = new StringBuilder();

                jsonRequest.Append("[ {");
                jsonRequest.Append("\"发送方\": \"YOUR_CUSTOMER_CODE\", ");
                jsonRequest.Append("\"FILETYPE\": \"BILLNO\",");
                jsonRequest.Append("\"提单号\": \""+ billNo + "\",");
                jsonRequest.Append("\"进出标识\": \"E\"");
                jsonRequest.Append("}]");
                // The "HB" style adds no headers; the customer and key travel in the query string
                // of strUrl. A failure comes back as "N|" text and is printed like any other
                // reply.
                string strRes = CreatePostHttpResponse(strUrl, jsonRequest.ToString(), "POST","HB");   //接口返回值

                Console.Write(strRes + "\n");

                // Calling Read here continues the session. The handler itself returns only after
                // that nested session ends.
                Read();
            }

            /// <summary>
            /// Uses the same request shape as GetHBBillInfo, with FILETYPE CONTAINER and the
            /// container number in place of the bill number.
            /// </summary>
            public static void GetContainerInfo(string containerNumber)
            {
                StringBuilder jsonRequest = new StringBuilder();


                jsonRequest.Append("[ {");
                jsonRequest.Append("\"发送方\": \"YOUR_CUSTOMER_CODE\", ");
                jsonRequest.Append("\"FILETYPE\": \"CONTAINER\",");
                jsonRequest.Append("\"箱号\": \""+ containerNumber + "\",");
                jsonRequest.Append("\"进出标识\": \"E\"");
                jsonRequest.Append("}]");
                string strRes = CreatePostHttpResponse(strUrl, jsonRequest.ToString(), "POST","HB");   //接口返回值

                Console.Write(strRes + "\n");

                Read();
            }
            /// <summary>
            /// 船名航次查询
            /// </summary>
            /// <param name="vslName"></param>
            /// <param name="voyage"></param>
            public static void GetShipInfo(string vslName, string voyage)
            {
                // Sends FILETYPE SCHEDULE with both the vessel and the voyage in one object.
                StringBuilder jsonRequest = new StringBuilder();


                jsonRequest.Append("[ {");
                jsonRequest.Append("\"发送方\": \"YOUR_CUSTOMER_CODE\", ");
                jsonRequest.Append("\"FILETYPE\": \"SCHEDULE\",");
                jsonRequest.Append("\"船名\": \""+ vslName + "\",");
                jsonRequest.Append("\"航次\": \""+ voyage + "\",");
                jsonRequest.Append("\"进出标识\": \"E\"");
                jsonRequest.Append("}]");
                 string strRes = CreatePostHttpResponse(strUrl, jsonRequest.ToString(), "POST","HB");   //接口返回值

                Console.Write(strRes + "\n");

                Read();
            }



        }


        /// <summary>
        /// 宁康开发接口类
        /// </summary>
        public class NKAPI
        {
            /// <summary>
            /// Base of every NKAPI path. It is read once, when NKAPI is first used.
            /// </summary>
            private static string url = Environment.GetEnvironmentVariable("NK_URL") ?? "http://203.0.113.20:8083/api/v2";

            /// <summary>
            /// Logs in and lists companies. GetCompany prints the reply and continues the session
            /// through Read, so GetInfo returns only after that session ends.
            /// </summary>
            public static void GetInfo()
            {
                string token = GetToken();
                GetCompany(token);

               
            }


            /// <summary>
            /// 获取Token
            /// </summary>
            /// <returns></returns>
            public static string GetToken()
            {
                // Returns "" when the call fails or the reply is empty. Callers place the value
                // into URL paths without checking it.
                string token = "";
                StringBuilder jsonRequest = new StringBuilder();
                // The login values are read on every call, so a changed environment takes effect
                // on the next command.
                string phone = Environment.GetEnvironmentVariable("NK_PHONE") ?? "13800000000";
                string passWord = Environment.GetEnvironmentVariable("NK_PASSWORD") ?? "YOUR_PASSWORD";
                // md5 returns upper-case hex, so lower-casing here sends the password's digest as
                // 32 lower-case hex digits.
                passWord = md5(passWord).ToLower();

                jsonRequest.Append("{\"phoneNo\":\"" + phone + "\",");
                jsonRequest.Append("\"password\":\"" + passWord + "\"}");

                string strUrl = url + "/authContextsPublic";

                // Goes through CreatePostHttpResponse1, so no Authorization header is added and
                // the 100-second timeout applies.
                string strRes = CreatePostHttpResponse1(strUrl, jsonRequest.ToString(), "POST");   //接口返回值

                // The null and empty checks are done together: a null body becomes "" and is
                // compared with "". An "N|" error text is not parsed, and the token stays "".
                if ((strRes ?? "") != "" && !strRes.StartsWith("N|"))
                {
                    // The reply is expected to be a JSON object with a top-level "token" field.
                    JObject jsonObject = JObject.Parse(strRes);
                    token = jsonObject["token"].ToString();  //获取token
                }
                return token;
            }

            /// <summary>
            /// 获取公司
            /// </summary>
            /// <param name="Token"></param>
            public static void GetCompany(string Token)
            {

                // The token is a path segment. The empty body makes the helper skip the request
                // stream, which a GET requires.
                string strUrl = url + "/authContexts/" + Token + "/employerCompanies/public";

                string strRes = CreatePostHttpResponse1(strUrl, "", "GET");   //接口返回值

                Console.Write(strRes + "\n");

                Read();
            }

            /// <summary>
            /// 获取压抄供货商token
            /// </summary>
            /// <param name="Token"></param>
            public static string GetSubToke(string Token, string stubCompanyId)
            {
                // Exchanges the session token for a second token tied to stubCompanyId. As in
                // GetToken, an empty or "N|" reply leaves the result as "".
                string subToken = "";
                StringBuilder jsonRequest = new StringBuilder();


                jsonRequest.Append("{\"stubCompanyId\":\"" + stubCompanyId + "\"}");

                string strUrl = url + "/authContexts/" + Token + "/stubContextsPublic";

                string strRes = CreatePostHttpResponse1(strUrl, jsonRequest.ToString(), "POST");   //接口返回值

                if ((strRes ?? "") != "" && !strRes.StartsWith("N|"))
                {
                    JObject jsonObject = JObject.Parse(strRes);
                    subToken = jsonObject["token"].ToString();  //获取token
                }
                return subToken;
            }

            public static void GetFXCompany(string Token, string stubCompanyId)
            {
                // The second token is derived from the first, so GetToken must have run before
                // this. Both tokens appear in the path below.
                string subToken = GetSubToke(Token, stubCompanyId);

                string strUrl = url + "/authContexts/" + Token + "/stubContexts/" + subToken + "/truck/candidateFxCompaniesPublic";

                string strRes = CreatePostHttpResponse1(strUrl, "", "GET");   //接口返回值

                Console.Write(strRes + "\n");

                Read();



            }
            /// <summary>
            /// 获取箱子大小
            /// </summary>
            public static void GetContainerSize()
            {
                // Unlike the calls above, this path has no token segment.
                string strUrl = url + "/containerSizes/public";

                string strRes = CreatePostHttpResponse1(strUrl, "", "GET");   //接口返回值

                Console.Write(strRes + "\n");

                Read();

            }

            /// <summary>
            /// 获取箱型
            /// </summary>
            public static void GetContainerKinds()
            {
                string strUrl = url + "/containerKinds/public";

                string strRes = CreatePostHttpResponse1(strUrl, "", "GET");   //接口返回值

                Console.Write(strRes + "\n");

                Read();

            }

            /// <summary>
            /// Creates an export order. Request1 is the bill number, Request2 the vessel, Request3
            /// the voyage, and Request4 the box list. The FX company id "83" and provider "8508"
            /// are fixed. Nothing is sent when Request1 is empty. The response is printed, and the
            /// method ends by calling Read.
            /// </summary>
            public static void CreateOrder(string Request1, string Request2, string Request3, string Request4)
            {
                // Both tokens are fetched before Request1 is checked, so two login calls are made
                // even when no order is sent.
                string fxCompanyId = "83";
                string provider = "8508";
                string Token = GetToken();
                string subToken = GetSubToke(Token, provider);
                string _Request4 = "";

                // Request1 is "" when no bill number was typed, because GetMothed fills missing
                // fields with empty strings. In that case nothing is sent, and the method just
                // prompts again.
                if (Request1 != "")
                {
                    //fxCompanyId,providerId,带点为provider

                    StringBuilder jsonRequest = new StringBuilder();

                    // The body fields are written in a fixed order: billNo, two empty remark
                    // fields, the box list, then vessel and voyage from Request2 and Request3.
                    jsonRequest.Append("{\"billNo\":\"" + Request1 + "\",");
                    jsonRequest.Append("\"customerRemarks\":\"\",");
                    jsonRequest.Append("\"customerSideNo\":\"\",");
                    jsonRequest.Append("\"typeCountPairs\":[");

                    // Box entries are joined by '&', and each has the form count 'x' kind(2 chars)
                    // size(2 chars). For example, "2xGP40&1xHQ45" gives {2,GP,40} and {1,HQ,45}.
                    // An entry without four characters after 'x' is refused with the parameter
                    // error, and no order is sent. An empty Request4 yields no entry, and
                    // typeCountPairs stays empty.
                    string[] Res = Request4.Split('&', StringSplitOptions.RemoveEmptyEntries);
                    string[] Res1;
                    string Count = "";
                    string Type = "";
                    string Size = "";
                    int Len = Res.Length;
                    if (Len > 0)
                    {
                        // Each entry becomes one JSON object. The comma test below puts commas
                        // only between objects, so two entries give {..},{..} with no trailing
                        // comma.
                        for (int i = 0; i <= Len - 1; i++)
                        {
                            _Request4 = Res[i];
                            // Only a lower-case 'x' separates the count from the box code, so
                            // "2XGP40" yields one part and is refused. Text after a second 'x' is
                            // dropped.
                            Res1 = _Request4.Split('x');
                            if (Res1.Length < 2 || Res1[1].Length < 4)
                            {
                                Console.Write("参数错误,请重新输入 \n");
                                Read();
                                // Returning keeps the partial order from being sent. It also stops
                                // the Read at the end of the method from running a second time
                                // once the nested session ends.
                                return;
                            }
                            Count = Res1[0];
                            // Only the four characters after 'x' are read. For "1xHQ45", Type is
                            // "HQ" and Size is "45", and in "1xHQ45A" the extra "A" is ignored.
                            // Count is not checked and is sent as text.
                            Type = Res1[1].Substring(0, 2);
                            Size = Res1[1].Substring(2, 2);

                            jsonRequest.Append("{");
                            jsonRequest.Append("\"count\":\"" + Count + "\",");
                            jsonRequest.Append("\"kind\":\"" + Type + "\",");
                            jsonRequest.Append("\"size\":\"" + Size + "\"}");
                            if (i != Len - 1)
                                jsonRequest.Append(",");
                        }

                    }
                    // The array is closed even when no entry was added, so an empty box list still
                    // gives "typeCountPairs":[].
                    jsonRequest.Append("],");

                    jsonRequest.Append("\"vessel\":\"" + Request2 + "\",");
                    jsonRequest.Append("\"voyage\":\"" + Request3 + "\"}");


                    // The order path nests the session token, the second token and the fixed FX
                    // company id, in that order.
                    string strUrl = url + "/authContexts/" + Token + "/stubContexts/" + subToken + "/truck/candidateFxCompanies/" + fxCompanyId + "/exportFxOrders/public";
                    string strRes = CreatePostHttpResponse1(strUrl, jsonRequest.ToString(), "POST");   //接口返回值
                    Console.Write(strRes + "\n");


                }
                Read();
            }



            /// <summary>
            /// 使用md5加密字符串
            /// </summary>
            /// <param name="s"></param>
            /// <returns></returns>
            public static string md5(string s)
            {
                // Hashes the UTF-8 bytes of s. Each byte becomes two hex digits: Convert.ToString
                // gives "a" for 10, and PadLeft turns it into "0a". Sixteen bytes give 32 digits,
                // returned in upper case.
                MD5 md5 = new MD5CryptoServiceProvider();
                byte[] result = Encoding.UTF8.GetBytes(s);
                result = md5.ComputeHash(result);
                md5.Clear();

                string retStr = "";
                for (int i = 0; i < result.Length; i++)
                {
                    retStr += Convert.ToString(result[i], 16).PadLeft(2, '0');

                }

                return retStr.PadLeft(32, '0').ToUpper();
            }





            /// <summary>
            /// Reads _embedded.containerSizeList from the reply. The _embedded object is turned
            /// back into text and parsed again, and the list is then read as a JArray.
            /// </summary>
            public static void JsonGetContainerSize(string strRes)
            {
                string JsonStr1 = "";
                string ContainerSize = "";
                if ((strRes ?? "") != "")
                {
                    JObject JsonObjectResult = JObject.Parse(strRes);
                    string JsonStr = JsonObjectResult["_embedded"].ToString();
                    if (JsonStr != "")
                    {
                        JObject JsonObjectResult1 = JObject.Parse(JsonStr);
                        JsonStr1 = JsonObjectResult1["containerSizeList"].ToString();


                        if (JsonStr1 != "")
                        {
                            JArray JsonObjectContainer = (JArray)JsonConvert.DeserializeObject(JsonStr1);
                            if (JsonObjectContainer.Count > 0)
                            {
                                // For a non-empty list, the text gets one delete line followed by
                                // one insert-select block per item. Each block has id and name in
                                // single quotes and getdate() as the date. An empty list leaves
                                // the text empty.
                                ContainerSize = ContainerSize + System.Environment.NewLine + "delete from cfs_dccontianer_size";
                                for (int ii = 0; ii < JsonObjectContainer.Count; ii++)
                                {
                                    ContainerSize = ContainerSize + System.Environment.NewLine + "insert into cfs_dccontianer_size(size_id,size_name,create_date)" + System.Environment.NewLine
                                        + "select " + System.Environment.NewLine
                                        + "'" + JsonObjectContainer[ii]["id"].ToString() + "'" + System.Environment.NewLine
                                        + ",'" + JsonObjectContainer[ii]["name"].ToString() + "',getdate() ";
                                }
                            }

                        }
                    }
                }


            }

            /// <summary>
            /// Follows the same steps as JsonGetContainerSize, reading containerKindList and
            /// writing the text for the kind table.
            /// </summary>
            public static void JsonGetContainerKind(string strRes)
            {
                string JsonStr1 = "";
                string ContainerKind = "";
                if ((strRes ?? "") != "")
                {
                    JObject JsonObjectResult = JObject.Parse(strRes);
                    string JsonStr = JsonObjectResult["_embedded"].ToString();
                    if (JsonStr != "")
                    {
                        JObject JsonObjectResult1 = JObject.Parse(JsonStr);
                        JsonStr1 = JsonObjectResult1["containerKindList"].ToString();


                        if (JsonStr1 != "")
                        {
                            JArray JsonObjectContainer = (JArray)JsonConvert.DeserializeObject(JsonStr1);
                            if (JsonObjectContainer.Count > 0)
                            {
                                ContainerKind = ContainerKind + System.Environment.NewLine + "delete from cfs_dccontianer_kind";
                                for (int ii = 0; ii < JsonObjectContainer.Count; ii++)
                                {
                                    ContainerKind = ContainerKind + System.Environment.NewLine + "insert into cfs_dccontianer_kind(kind_id,kind_name,create_date)" + System.Environment.NewLine
                                        + "select " + System.Environment.NewLine
                                        + "'" + JsonObjectContainer[ii]["id"].ToString() + "'" + System.Environment.NewLine
                                        + ",'" + JsonObjectContainer[ii]["name"].ToString() + "',getdate() ";
                                }
                            }

                        }
                    }
                }


            }


            /// <summary>
            /// Parses one order reply and returns "Y" when it has a non-empty id. It returns "N"
            /// when the id is empty or the input is null or empty. Unlike the rest of NKAPI, this
            /// is an instance method, so it needs an NKAPI object.
            /// </summary>
            public string JsonGetFX(string strRes)
            {
                string reStr = "N";


                if ((strRes ?? "") != "")
                {
                    
                    JObject JsonObjectResult = JObject.Parse(strRes);
                    string id = JsonObjectResult["id"].ToString();

                    if (id != "")
                    {
                        string status = ""; 
                        string vessel = ""; 
                        string voyage = ""; 
                        string billNo = "";
                        string typeCountPairs = "";
                        string customerRemarks = "";
                        string balanced = "";
                        string shippingAgencyName = "";
                        string clerkName = "";
                        string clerkPhone = "";
                        string orderFees = "";
                        string fxCompany = "";
                        string createdCompany = "";
                        string departmentName = "";
                        string customerSideNo = "";
                        string createdDateTime = "";
                        string applyDateTime = "";

                        // Each field is copied only when its key is present, so a missing key
                        // leaves its local at "" instead of throwing.
                        if(JsonObjectResult["status"] != null) {status = JsonObjectResult["status"].ToString();} 
                        if(JsonObjectResult["vessel"] != null) {vessel = JsonObjectResult["vessel"].ToString();} 
                        if(JsonObjectResult["voyage"] != null) {voyage = JsonObjectResult["voyage"].ToString();} 
                        if(JsonObjectResult["billNo"] != null) {billNo = JsonObjectResult["billNo"].ToString();} 
                        if(JsonObjectResult["typeCountPairs"] != null) {typeCountPairs  = JsonObjectResult["typeCountPairs"].ToString();} 
                        if(JsonObjectResult["customerRemarks"] != null) {customerRemarks  = JsonObjectResult["customerRemarks"].ToString();} 
                        if(JsonObjectResult["balanced"] != null) {balanced  = JsonObjectResult["balanced"].ToString();} 
                        if(JsonObjectResult["shippingAgencyName"] != null) {shippingAgencyName  = JsonObjectResult["shippingAgencyName"].ToString();} 
                        if(JsonObjectResult["clerkName"] != null) {clerkName  = JsonObjectResult["clerkName"].ToString();} 
                        if(JsonObjectResult["clerkPhone"] != null) {clerkPhone  = JsonObjectResult["clerkPhone"].ToString();} 
                        if(JsonObjectResult["orderFees"] != null) {orderFees  = JsonObjectResult["orderFees"].ToString();} 
                        if(JsonObjectResult["fxCompany"] != null) {fxCompany  = JsonObjectResult["fxCompany"].ToString();} 
                        if(JsonObjectResult["createdCompany"] != null) {createdCompany  = JsonObjectResult["createdCompany"].ToString();} 
                        if(JsonObjectResult["departmentName"] != null) {departmentName  = JsonObjectResult["departmentName"].ToString();} 
                        if(JsonObjectResult["customerSideNo"] != null) {customerSideNo  = JsonObjectResult["customerSideNo"].ToString();} 
                        if(JsonObjectResult["createdDateTime"] != null) {createdDateTime  = JsonObjectResult["createdDateTime"].ToString();} 
                        if(JsonObjectResult["applyDateTime"] != null) {applyDateTime  = JsonObjectResult["applyDateTime"].ToString();} 

                        //进行分析
                        JObject jo = null;
                        string displayName =""; string name = ""; string fxId =""; string fxName = ""; string createdId = ""; string createName ="";
                        if (status  !="")
                        {
                            // status, fxCompany and createdCompany hold nested objects, so their
                            // text is parsed again to read the inner fields.
                            jo = JObject.Parse(status);
                            displayName = jo["displayName"].ToString();
                            name = jo["name"].ToString();
                        
                        }

                        if (fxCompany != "")
                        {
                            jo = JObject.Parse(fxCompany);
                            fxId= jo["id"].ToString();
                            fxName = jo["name"].ToString();

                        }

                        if (createdCompany != "")
                        {
                            jo = JObject.Parse(createdCompany);
                            createdId = jo["id"].ToString();
                            createName = jo["name"].ToString();

                        }

                        string count = ""; string c_size = ""; string c_kind = ""; string c_count = "";
                        // Each pair appends its value and a comma to the matching list. Two pairs
                        // with ids 5 and 6 give count "5,6,", trailing comma included.
                        JArray JsonObjectArray = (JArray)JsonConvert.DeserializeObject(typeCountPairs);
                        if (JsonObjectArray.Count > 0)
                        {
                           
                            for (int m = 0; m < JsonObjectArray.Count; m++)
                            {
                                jo = JObject.Parse(JsonObjectArray[m].ToString());

                                count = count+ jo["id"].ToString()+",";
                                c_size = c_size + jo["size"].ToString() + ",";
                                c_kind = c_kind + jo["kind"].ToString() + ",";
                                c_count = c_count + jo["count"].ToString() + ",";
                            }
                        }
                       
                        // Fees are matched by name against three fixed labels. If a name repeats,
                        // the later amount wins, and a fee that matches none is skipped.
                        JsonObjectArray = (JArray)JsonConvert.DeserializeObject(orderFees);
                        string s_Type_dadan=""; string s_Type_Service=""; string s_Type_Cost="";
                        if (JsonObjectArray.Count > 0)
                        {

                            for (int m = 0; m < JsonObjectArray.Count; m++)
                            {
                                jo = JObject.Parse(JsonObjectArray[m].ToString());
                               
                                if(JsonObjectArray[m]["name"].ToString()=="打单费")
                                {
                                    s_Type_dadan= JsonObjectArray[m]["amount"].ToString();
                                }
                                if (JsonObjectArray[m]["name"].ToString() == "服务费")
                                {
                                    s_Type_Service= JsonObjectArray[m]["amount"].ToString();
                                }
                                if (JsonObjectArray[m]["name"].ToString() == "成本费")
                                {
                                    s_Type_Cost = JsonObjectArray[m]["amount"].ToString();
                                }
                            }
                        }


                        // Reached only after every nested part has parsed.
                        reStr = "Y";
                    }
                    else
                    {
                        reStr = "N"; 
                    }

                   

                }

                return reStr;
            }




            /// <summary>
            /// 解析取得公司列表
            /// </summary>
            /// <param name="strRes"></param>
            public static void JsonGetCompany(string strRes)
            {
                // The reply must be a JSON array at top level. A single leading delete line is
                // followed by one insert block per item, with id, name and type in single quotes.
                // An empty array adds nothing.
                string Companysql = "";

                if ((strRes ?? "") != "")
                {

                    JArray JsonObjectResult = (JArray)JsonConvert.DeserializeObject(strRes);
                    if (JsonObjectResult.Count > 0)
                    {
                        Companysql = Companysql + System.Environment.NewLine +  "delete from t_cfs_dc_company";
                        for (int i = 0; i < JsonObjectResult.Count; i++)
                        {
                            Companysql = Companysql + System.Environment.NewLine + "insert into t_cfs_dc_company (company_id,name, type,create_date)" + System.Environment.NewLine
                                + "select " + System.Environment.NewLine
                                + "'" + JsonObjectResult[i]["id"].ToString() + "'" + System.Environment.NewLine
                                + ",'" + JsonObjectResult[i]["name"].ToString() + "'" + System.Environment.NewLine
                                + ",'" + JsonObjectResult[i]["type"].ToString() + "',getdate() ";
                        }
                    }

                }
            }

            /// <summary>
            /// Same pattern for FX companies, reading id, abbrName and fullName from each item.
            /// </summary>
            public static void JsonGetFXCompany(string strRes)
            {
                string Companysql = "";
                if ((strRes ?? "") != "")
                {
                    JArray JsonObjectResult = (JArray)JsonConvert.DeserializeObject(strRes);

                    if (JsonObjectResult.Count > 0)
                    {
                        Companysql = Companysql + System.Environment.NewLine + "delete from t_cfs_dc_fxcompany";
                        for (int i = 0; i < JsonObjectResult.Count; i++)
                        {
                            Companysql = Companysql + System.Environment.NewLine + "insert into t_cfs_dc_fxcompany (fx_id,abbrName, fullName,create_date)" + System.Environment.NewLine
                                + "select " + System.Environment.NewLine
                                + "'" + JsonObjectResult[i]["id"].ToString() + "'" + System.Environment.NewLine
                                + ",'" + JsonObjectResult[i]["abbrName"].ToString() + "'" + System.Environment.NewLine
                                + ",'" + JsonObjectResult[i]["fullName"].ToString() + "',getdate() ";
                        }
                    }

                }
            }



        }


        public string CUSTOMER = "YOUR_CUSTOMER_NO";


        #region -------悠技开发----------

        /// <summary>
        /// 获取悠技系统数据
        /// </summary>
        public static void GetReponse(string Mothed, string Request1, string Request2, string Request3, string Request4)
        {

            // Request1 goes first because GetYJInfo takes the bill number before the service name.
            // The remaining values keep their order.
            string conText = GetYJInfo(Request1, Mothed, Request2, Request3, Request4);
            Console.Write(conText + "\n");
            Read();

        }


        /// <summary>
        /// 调取悠桔系统
        /// </summary>
        /// <param name="BillNo">提单号</param>
        /// <returns></returns>
        public static string GetYJInfo(string BillNo, string Mothed, string vslName, string voyage, string messageId)
        {
            // Builds one request object whose data array holds a single query record. The fields
            // not taken from the command line (business data, container number and paging values)
            // are always sent as empty strings.
            StringBuilder jsonRequest = new StringBuilder();

            jsonRequest.Append(" {");
            jsonRequest.Append("\"customerNo\": \"YOUR_CUSTOMER_NO\",");
            jsonRequest.Append("\"appCode\": \"DS\",");
            jsonRequest.Append("\"serviceName\": \"" + Mothed + "\",");
            jsonRequest.Append("\"data\": [{");
            jsonRequest.Append("\"ugCustomerBusinessData\": \"\",");
            jsonRequest.Append("\"billNo\": \"" + BillNo + "\",");
            jsonRequest.Append("\"vslName\": " + "\"" + vslName + "\",");
            jsonRequest.Append("\"voyage\": " + "\"" + voyage + "\",");
            jsonRequest.Append("\"ctnrNo\": \"\",");
            jsonRequest.Append("\"startPage\": \"\",");
            jsonRequest.Append("\"endPage\": \"\",");
            // messageId is the last field of the record, so it has no trailing comma before the
            // array closes.
            jsonRequest.Append("\"messageId\": " + "\"" + messageId + "\" "); jsonRequest.Append(" }]");
            jsonRequest.Append(" }");

            //获取api返回数据
            string result = CreatePostHttpResponse(Url, jsonRequest.ToString(), "POST", "YJ");
            // The reply text, or "N|" with the error message, is returned unchanged, and
            // GetReponse prints it.
            return result;
        }



        #endregion

        #region ===========http 请求调取方法============

        /// <summary>
        /// 模拟http post请求
        /// </summary>
        /// <param name="url"></param>
        /// <param name="strjson"></param>
        /// <param name="method"></param>
        /// <returns></returns>
        public static string CreatePostHttpResponse1(string url, string strjson, string method)
        {

            // Sends the request over HTTP/1.0 with a JSON content type and the caller's method
            // ("POST" or "GET" here). It returns the whole reply body read as UTF-8 text.
            string result = string.Empty;
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.ProtocolVersion = HttpVersion.Version10;
            request.Method = method;
            request.ContentType = "application/json;charset=utf-8";
            // The timeout is in milliseconds, so 100000 allows 100 seconds for the request and
            // response waits.
            request.Timeout = 100000;


            try
            {
                // An empty strjson skips the request stream. HttpWebRequest refuses a body on GET,
                // and every GET caller passes "".
                if (strjson != "")
                {
                    byte[] bs = Encoding.UTF8.GetBytes(strjson);
                    using (Stream reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(bs, 0, bs.Length);
                    }
                }
                // GetResponse throws WebException for error status codes and network faults, so
                // those cases reach the catch below, and their reply bodies are not returned.
                using (WebResponse response = request.GetResponse())
                {
                    StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("utf-8"));
                    result = sr.ReadToEnd();
                    request.Abort();
                    response.Close();
                }
            }
            catch (Exception ex)
            { result = "N|" + ex.Message; }

            // Callers can tell a failure only by the "N|" prefix, and a server reply starting with
            // those characters would look the same.
            return result;
        }


       

          /// <summary>
          /// Works like CreatePostHttpResponse1, but the style argument can add headers, and no
          /// Timeout is set, so the HttpWebRequest default applies.
          /// </summary>
          public static string CreatePostHttpResponse(string url, string strjson, string method,string style)
        {

            string result = string.Empty;
            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
            request.ProtocolVersion = HttpVersion.Version10;
            request.Method = method;
            request.ContentType = "application/json;charset=utf-8";

            // Only "YJ" adds headers; "HB" and any other style send the plain request. The
            // authorization value is read from the environment on each call.
            if (style == "YJ")
            {
                string authorization = Environment.GetEnvironmentVariable("YJ_AUTHORIZATION") ?? "YOUR_AUTHORIZATION";
                request.Headers.Add("Authorization", authorization);
                request.Headers.Add("cache-control", "no-cache");
            }
            try
            {
                if (strjson != "")
                {
                    byte[] bs = Encoding.UTF8.GetBytes(strjson);
                    using (Stream reqStream = request.GetRequestStream())
                    {
                        reqStream.Write(bs, 0, bs.Length);
                    }
                }
                // Errors are turned into "N|" text in the same way as in CreatePostHttpResponse1.
                using (WebResponse response = request.GetResponse())
                {
                    StreamReader sr = new StreamReader(response.GetResponseStream(), Encoding.GetEncoding("utf-8"));
                    result = sr.ReadToEnd();
                    request.Abort();
                    response.Close();
                }
            }
            catch (Exception ex)
            { result = "N|" + ex.Message; }

            return result;
        }


        #endregion
    }
}
