/*
 * Turns a numeric reason code into a short symbolic name by matching it in one switch. The name
 * comes back bare, with no prefix, as in Q_FULL. Code 0 yields NONE. Labelled values from 2001
 * through 2542, and every value from 6100 through 6129, yield their own name. Every other value
 * yields null, including the holes inside the first range, negatives and numbers beyond the int
 * range. Nothing is cached or shared, so the answer depends on the argument alone and calls need
 * no order or setup.
 */
namespace TalneNo.Utils
{
    /// <summary>
    /// Declares no fields and no instance members, only the one static lookup below. There is
    /// nothing to construct, initialize or dispose before calling MQReasonCodeMsg, and an instance
    /// of this class would give access to nothing more.
    /// </summary>
    public class MQRCHelper
    {
        /// <summary>
        /// Compares Rc with constant case labels and copies the matching literal into msg. C#
        /// rejects duplicate labels, so at most one section can run and each code has at most one
        /// name. For example, Rc = 2053 hits the Q_FULL section. Rc = 2054 falls between the Q_FULL
        /// and Q_NOT_EMPTY labels and returns null. Rc = 0 returns the text NONE. Because the
        /// parameter is long, an int argument widens without loss. A value such as 4294969329,
        /// which is 2033 plus 2 to the 32nd, is never reduced to 2033, so it matches no label and
        /// returns null.
        /// </summary>
        public static string MQReasonCodeMsg(long Rc)
        {
            // Starts as null so that any code without a label comes back as null, not as an empty
            // string or a made-up name. No default section replaces it. A caller that builds a log
            // line from the result must handle null itself, or it will print nothing or fail on a
            // member call such as ToLower.
            string msg = null;
            // The switch has no default section. Any value not listed leaves it with msg still
            // null. Each section ends in break, as C# requires, so control can never fall into the
            // following section and overwrite the name already chosen. The method only assigns
            // literals, so it throws for no long input at all.
            switch (Rc)
            {
                // Zero is the only label below 2001, and it maps to a real string, NONE, not to
                // null. A caller can therefore tell a zero code (non-null NONE) from an unmapped
                // code (null). A check such as result == null catches unmapped values but lets
                // zero through as a named result.
                case 0:
                    msg = "NONE";
                    break;
                // From here the labels form the first numbered run, which ends at 2542 and has
                // holes in it. No label lies between 1 and 2000, so 1, 1999 or 2000 return null.
                // So do negative inputs such as -1 or long.MinValue.
                case 2001:
                    msg = "ALIAS_BASE_Q_TYPE_ERROR";
                    break;
                case 2002:
                    msg = "ALREADY_CONNECTED";
                    break;
                case 2003:
                    msg = "BACKED_OUT";
                    break;
                case 2004:
                    msg = "BUFFER_ERROR";
                    break;
                case 2005:
                    msg = "BUFFER_LENGTH_ERROR";
                    break;
                case 2006:
                    msg = "CHAR_ATTR_LENGTH_ERROR";
                    break;
                case 2007:
                    msg = "CHAR_ATTRS_ERROR";
                    break;
                case 2008:
                    msg = "CHAR_ATTRS_TOO_SHORT";
                    break;
                case 2009:
                    msg = "CONNECTION_BROKEN";
                    break;
                case 2010:
                    msg = "DATA_LENGTH_ERROR";
                    break;
                case 2011:
                    msg = "DYNAMIC_Q_NAME_ERROR";
                    break;
                case 2012:
                    msg = "ENVIRONMENT_ERROR";
                    break;
                case 2013:
                    msg = "EXPIRY_ERROR";
                    break;
                case 2014:
                    msg = "FEEDBACK_ERROR";
                    break;
                // There is no label for 2015, so it returns null even though 2014 and 2016 both
                // have names. Each hole noted further down behaves the same way. A null result
                // inside this run means only that the value has no case here.
                case 2016:
                    msg = "GET_INHIBITED";
                    break;
                case 2017:
                    msg = "HANDLE_NOT_AVAILABLE";
                    break;
                case 2018:
                    msg = "HCONN_ERROR";
                    break;
                case 2019:
                    msg = "HOBJ_ERROR";
                    break;
                case 2020:
                    msg = "INHIBIT_VALUE_ERROR";
                    break;
                case 2021:
                    msg = "INT_ATTR_COUNT_ERROR";
                    break;
                case 2022:
                    msg = "INT_ATTR_COUNT_TOO_SMALL";
                    break;
                case 2023:
                    msg = "INT_ATTRS_ARRAY_ERROR";
                    break;
                case 2024:
                    msg = "SYNCPOINT_LIMIT_REACHED";
                    break;
                case 2025:
                    msg = "MAX_CONNS_LIMIT_REACHED";
                    break;
                case 2026:
                    msg = "MD_ERROR";
                    break;
                case 2027:
                    msg = "MISSING_REPLY_TO_Q";
                    break;
                // 2028 has no section between the MISSING_REPLY_TO_Q and MSG_TYPE_ERROR labels.
                // Passing 2028 therefore leaves msg at its initial null.
                case 2029:
                    msg = "MSG_TYPE_ERROR";
                    break;
                case 2030:
                    msg = "MSG_TOO_BIG_FOR_Q";
                    break;
                case 2031:
                    msg = "MSG_TOO_BIG_FOR_Q_MGR";
                    break;
                // 2032 is skipped, so the labels jump straight from 2031 to 2033. An input of 2032
                // returns null, while the neighbouring 2031 and 2033 each return a name.
                case 2033:
                    msg = "NO_MSG_AVAILABLE";
                    break;
                case 2034:
                    msg = "NO_MSG_UNDER_CURSOR";
                    break;
                case 2035:
                    msg = "NOT_AUTHORIZED";
                    break;
                case 2036:
                    msg = "NOT_OPEN_FOR_BROWSE";
                    break;
                case 2037:
                    msg = "NOT_OPEN_FOR_INPUT";
                    break;
                case 2038:
                    msg = "NOT_OPEN_FOR_INQUIRE";
                    break;
                case 2039:
                    msg = "NOT_OPEN_FOR_OUTPUT";
                    break;
                case 2040:
                    msg = "NOT_OPEN_FOR_SET";
                    break;
                case 2041:
                    msg = "OBJECT_CHANGED";
                    break;
                case 2042:
                    msg = "OBJECT_IN_USE";
                    break;
                case 2043:
                    msg = "OBJECT_TYPE_ERROR";
                    break;
                case 2044:
                    msg = "OD_ERROR";
                    break;
                case 2045:
                    msg = "OPTION_NOT_VALID_FOR_TYPE";
                    break;
                case 2046:
                    msg = "OPTIONS_ERROR";
                    break;
                case 2047:
                    msg = "PERSISTENCE_ERROR";
                    break;
                case 2048:
                    msg = "PERSISTENT_NOT_ALLOWED";
                    break;
                case 2049:
                    msg = "PRIORITY_EXCEEDS_MAXIMUM";
                    break;
                case 2050:
                    msg = "PRIORITY_ERROR";
                    break;
                case 2051:
                    msg = "PUT_INHIBITED";
                    break;
                case 2052:
                    msg = "Q_DELETED";
                    break;
                case 2053:
                    msg = "Q_FULL";
                    break;
                // 2054 has no label. Together with the gap check, a caller that loops from 2001
                // upward and stops at the first null would stop at 2015, long before reaching this
                // point.
                case 2055:
                    msg = "Q_NOT_EMPTY";
                    break;
                case 2056:
                    msg = "Q_SPACE_NOT_AVAILABLE";
                    break;
                case 2057:
                    msg = "Q_TYPE_ERROR";
                    break;
                case 2058:
                    msg = "Q_MGR_NAME_ERROR";
                    break;
                case 2059:
                    msg = "Q_MGR_NOT_AVAILABLE";
                    break;
                // 2060 is missing between Q_MGR_NOT_AVAILABLE and REPORT_OPTIONS_ERROR. That value
                // returns null.
                case 2061:
                    msg = "REPORT_OPTIONS_ERROR";
                    break;
                case 2062:
                    msg = "SECOND_MARK_NOT_ALLOWED";
                    break;
                case 2063:
                    msg = "SECURITY_ERROR";
                    break;
                // 2064 is skipped between SECURITY_ERROR and SELECTOR_COUNT_ERROR, so it yields
                // null.
                case 2065:
                    msg = "SELECTOR_COUNT_ERROR";
                    break;
                case 2066:
                    msg = "SELECTOR_LIMIT_EXCEEDED";
                    break;
                case 2067:
                    msg = "SELECTOR_ERROR";
                    break;
                case 2068:
                    msg = "SELECTOR_NOT_FOR_TYPE";
                    break;
                case 2069:
                    msg = "SIGNAL_OUTSTANDING";
                    break;
                case 2070:
                    // A non-zero code is named here even though its text reads as an acceptance,
                    // not a failure. The method treats every code alike and only supplies text.
                    // Deciding whether a code counts as success is left wholly to the caller; the
                    // method gives no hint beyond the name.
                    msg = "SIGNAL_REQUEST_ACCEPTED";
                    break;
                case 2071:
                    msg = "STORAGE_NOT_AVAILABLE";
                    break;
                case 2072:
                    msg = "SYNCPOINT_NOT_AVAILABLE";
                    break;
                // Neither 2073 nor 2074 has a label, so both return null. The next named value
                // after SYNCPOINT_NOT_AVAILABLE is this one.
                case 2075:
                    msg = "TRIGGER_CONTROL_ERROR";
                    break;
                case 2076:
                    msg = "TRIGGER_DEPTH_ERROR";
                    break;
                case 2077:
                    // The returned text ends in the shortened ERR, not ERROR. The == operator on
                    // strings compares content ordinally and is case-sensitive, so a caller
                    // comparing against this result must use exactly TRIGGER_MSG_PRIORITY_ERR or
                    // the match fails.
                    msg = "TRIGGER_MSG_PRIORITY_ERR";
                    break;
                case 2078:
                    msg = "TRIGGER_TYPE_ERROR";
                    break;
                case 2079:
                    // Another code whose name does not read as an error. It is mapped like any
                    // other label and returns its name. Nothing in this method flags it as a
                    // warning or as success.
                    msg = "TRUNCATED_MSG_ACCEPTED";
                    break;
                case 2080:
                    msg = "TRUNCATED_MSG_FAILED";
                    break;
                // 2081 has no section, so the run jumps from 2080 to 2082 and 2081 returns null.
                case 2082:
                    msg = "UNKNOWN_ALIAS_BASE_Q";
                    break;
                // 2083 and 2084 both have no label between UNKNOWN_ALIAS_BASE_Q and this case.
                // Each of them yields null.
                case 2085:
                    msg = "UNKNOWN_OBJECT_NAME";
                    break;
                case 2086:
                    msg = "UNKNOWN_OBJECT_Q_MGR";
                    break;
                case 2087:
                    msg = "UNKNOWN_REMOTE_Q_MGR";
                    break;
                // 2088 and 2089 are unlabelled. Tracing 2089 through the switch finds no matching
                // section, so msg stays null and is returned unchanged.
                case 2090:
                    msg = "WAIT_INTERVAL_ERROR";
                    break;
                case 2091:
                    msg = "XMIT_Q_TYPE_ERROR";
                    break;
                case 2092:
                    msg = "XMIT_Q_USAGE_ERROR";
                    break;
                case 2093:
                    msg = "NOT_OPEN_FOR_PASS_ALL";
                    break;
                case 2094:
                    msg = "NOT_OPEN_FOR_PASS_IDENT";
                    break;
                case 2095:
                    msg = "NOT_OPEN_FOR_SET_ALL";
                    break;
                case 2096:
                    msg = "NOT_OPEN_FOR_SET_IDENT";
                    break;
                case 2097:
                    msg = "CONTEXT_HANDLE_ERROR";
                    break;
                case 2098:
                    msg = "CONTEXT_NOT_AVAILABLE";
                    break;
                case 2099:
                    msg = "SIGNAL1_ERROR";
                    break;
                case 2100:
                    msg = "OBJECT_ALREADY_EXISTS";
                    break;
                case 2101:
                    msg = "OBJECT_DAMAGED";
                    break;
                case 2102:
                    msg = "RESOURCE_PROBLEM";
                    break;
                case 2103:
                    msg = "ANOTHER_Q_MGR_CONNECTED";
                    break;
                case 2104:
                    msg = "UNKNOWN_REPORT_OPTION";
                    break;
                case 2105:
                    msg = "STORAGE_CLASS_ERROR";
                    break;
                case 2106:
                    msg = "COD_NOT_VALID_FOR_XCF_Q";
                    break;
                case 2107:
                    msg = "XWAIT_CANCELED";
                    break;
                case 2108:
                    msg = "XWAIT_ERROR";
                    break;
                case 2109:
                    msg = "SUPPRESSED_BY_EXIT";
                    break;
                case 2110:
                    msg = "FORMAT_ERROR";
                    break;
                case 2111:
                    msg = "SOURCE_CCSID_ERROR";
                    break;
                case 2112:
                    msg = "SOURCE_INTEGER_ENC_ERROR";
                    break;
                case 2113:
                    msg = "SOURCE_DECIMAL_ENC_ERROR";
                    break;
                case 2114:
                    msg = "SOURCE_FLOAT_ENC_ERROR";
                    break;
                case 2115:
                    msg = "TARGET_CCSID_ERROR";
                    break;
                case 2116:
                    msg = "TARGET_INTEGER_ENC_ERROR";
                    break;
                case 2117:
                    msg = "TARGET_DECIMAL_ENC_ERROR";
                    break;
                case 2118:
                    msg = "TARGET_FLOAT_ENC_ERROR";
                    break;
                case 2119:
                    msg = "NOT_CONVERTED";
                    break;
                case 2120:
                    msg = "CONVERTED_MSG_TOO_BIG";
                    break;
                case 2121:
                    msg = "NO_EXTERNAL_PARTICIPANTS";
                    break;
                case 2122:
                    msg = "PARTICIPANT_NOT_AVAILABLE";
                    break;
                case 2123:
                    msg = "OUTCOME_MIXED";
                    break;
                case 2124:
                    msg = "OUTCOME_PENDING";
                    break;
                case 2125:
                    // A name for a started state rather than a failure. Like every non-zero label,
                    // it is returned as plain text with no classification attached.
                    msg = "BRIDGE_STARTED";
                    break;
                case 2126:
                    msg = "BRIDGE_STOPPED";
                    break;
                case 2127:
                    msg = "ADAPTER_STORAGE_SHORTAGE";
                    break;
                case 2128:
                    msg = "UOW_IN_PROGRESS";
                    break;
                case 2129:
                    msg = "ADAPTER_CONN_LOAD_ERROR";
                    break;
                case 2130:
                    msg = "ADAPTER_SERV_LOAD_ERROR";
                    break;
                case 2131:
                    msg = "ADAPTER_DEFS_ERROR";
                    break;
                case 2132:
                    msg = "ADAPTER_DEFS_LOAD_ERROR";
                    break;
                case 2133:
                    msg = "ADAPTER_CONV_LOAD_ERROR";
                    break;
                case 2134:
                    msg = "BO_ERROR";
                    break;
                case 2135:
                    msg = "DH_ERROR";
                    break;
                case 2136:
                    // Even for a name that speaks of several reasons, the method maps one code to
                    // one name per call. Any further codes must each be passed in a separate call.
                    msg = "MULTIPLE_REASONS";
                    break;
                case 2137:
                    msg = "OPEN_FAILED";
                    break;
                case 2138:
                    msg = "ADAPTER_DISC_LOAD_ERROR";
                    break;
                case 2139:
                    msg = "CNO_ERROR";
                    break;
                case 2140:
                    msg = "CICS_WAIT_FAILED";
                    break;
                case 2141:
                    msg = "DLH_ERROR";
                    break;
                case 2142:
                    msg = "HEADER_ERROR";
                    break;
                case 2143:
                    msg = "SOURCE_LENGTH_ERROR";
                    break;
                case 2144:
                    msg = "TARGET_LENGTH_ERROR";
                    break;
                case 2145:
                    msg = "SOURCE_BUFFER_ERROR";
                    break;
                case 2146:
                    msg = "TARGET_BUFFER_ERROR";
                    break;
                // 2147 has no label between TARGET_BUFFER_ERROR and IIH_ERROR, so an input of 2147
                // returns null.
                case 2148:
                    msg = "IIH_ERROR";
                    break;
                case 2149:
                    msg = "PCF_ERROR";
                    break;
                case 2150:
                    msg = "DBCS_ERROR";
                    break;
                // 2151 is skipped after DBCS_ERROR, and that value yields null.
                case 2152:
                    msg = "OBJECT_NAME_ERROR";
                    break;
                case 2153:
                    msg = "OBJECT_Q_MGR_NAME_ERROR";
                    break;
                case 2154:
                    msg = "RECS_PRESENT_ERROR";
                    break;
                case 2155:
                    msg = "OBJECT_RECORDS_ERROR";
                    break;
                case 2156:
                    msg = "RESPONSE_RECORDS_ERROR";
                    break;
                case 2157:
                    msg = "ASID_MISMATCH";
                    break;
                case 2158:
                    msg = "PMO_RECORD_FLAGS_ERROR";
                    break;
                case 2159:
                    msg = "PUT_MSG_RECORDS_ERROR";
                    break;
                case 2160:
                    msg = "CONN_ID_IN_USE";
                    break;
                case 2161:
                    msg = "Q_MGR_QUIESCING";
                    break;
                case 2162:
                    msg = "Q_MGR_STOPPING";
                    break;
                case 2163:
                    msg = "DUPLICATE_RECOV_COORD";
                    break;
                // Nine values, 2164 through 2172, have no labels, so each of them returns null.
                // The first name after DUPLICATE_RECOV_COORD belongs to 2173.
                case 2173:
                    msg = "PMO_ERROR";
                    break;
                // Values 2174 through 2181 are all unlabelled and return null. The run resumes
                // here at 2182.
                case 2182:
                    msg = "API_EXIT_NOT_FOUND";
                    break;
                case 2183:
                    msg = "API_EXIT_LOAD_ERROR";
                    break;
                case 2184:
                    msg = "REMOTE_Q_NAME_ERROR";
                    break;
                case 2185:
                    msg = "INCONSISTENT_PERSISTENCE";
                    break;
                case 2186:
                    msg = "GMO_ERROR";
                    break;
                case 2187:
                    msg = "CICS_BRIDGE_RESTRICTION";
                    break;
                case 2188:
                    msg = "STOPPED_BY_CLUSTER_EXIT";
                    break;
                case 2189:
                    msg = "CLUSTER_RESOLUTION_ERROR";
                    break;
                case 2190:
                    msg = "CONVERTED_STRING_TOO_BIG";
                    break;
                case 2191:
                    msg = "TMC_ERROR";
                    break;
                case 2192:
                    msg = "STORAGE_MEDIUM_FULL";
                    break;
                case 2193:
                    msg = "PAGESET_ERROR";
                    break;
                case 2194:
                    msg = "NAME_NOT_VALID_FOR_TYPE";
                    break;
                case 2195:
                    msg = "UNEXPECTED_ERROR";
                    break;
                case 2196:
                    msg = "UNKNOWN_XMIT_Q";
                    break;
                case 2197:
                    msg = "UNKNOWN_DEF_XMIT_Q";
                    break;
                case 2198:
                    msg = "DEF_XMIT_Q_TYPE_ERROR";
                    break;
                case 2199:
                    msg = "DEF_XMIT_Q_USAGE_ERROR";
                    break;
                case 2200:
                    // The name is returned with its exact mixed spelling, including the CO_OP
                    // fragment. String comparisons by callers must reproduce that text character
                    // for character.
                    msg = "MSG_MARKED_BROWSE_CO_OP";
                    break;
                case 2201:
                    msg = "NAME_IN_USE";
                    break;
                case 2202:
                    msg = "CONNECTION_QUIESCING";
                    break;
                case 2203:
                    msg = "CONNECTION_STOPPING";
                    break;
                case 2204:
                    msg = "ADAPTER_NOT_AVAILABLE";
                    break;
                // 2205 is missing between ADAPTER_NOT_AVAILABLE and MSG_ID_ERROR, so that value
                // returns null.
                case 2206:
                    msg = "MSG_ID_ERROR";
                    break;
                case 2207:
                    msg = "CORREL_ID_ERROR";
                    break;
                case 2208:
                    msg = "FILE_SYSTEM_ERROR";
                    break;
                case 2209:
                    msg = "NO_MSG_LOCKED";
                    break;
                case 2210:
                    msg = "SOAP_DOTNET_ERROR";
                    break;
                case 2211:
                    msg = "SOAP_AXIS_ERROR";
                    break;
                case 2212:
                    msg = "SOAP_URL_ERROR";
                    break;
                // 2213, 2214 and 2215 have no sections. All three return null, and the labels
                // resume at 2216.
                case 2216:
                    msg = "FILE_NOT_AUDITED";
                    break;
                case 2217:
                    msg = "CONNECTION_NOT_AUTHORIZED";
                    break;
                case 2218:
                    msg = "MSG_TOO_BIG_FOR_CHANNEL";
                    break;
                case 2219:
                    msg = "CALL_IN_PROGRESS";
                    break;
                case 2220:
                    msg = "RMH_ERROR";
                    break;
                // 2221 is unlabelled between RMH_ERROR and this case, so 2221 yields null.
                case 2222:
                    msg = "Q_MGR_ACTIVE";
                    break;
                case 2223:
                    msg = "Q_MGR_NOT_ACTIVE";
                    break;
                case 2224:
                    msg = "Q_DEPTH_HIGH";
                    break;
                case 2225:
                    msg = "Q_DEPTH_LOW";
                    break;
                case 2226:
                    msg = "Q_SERVICE_INTERVAL_HIGH";
                    break;
                case 2227:
                    msg = "Q_SERVICE_INTERVAL_OK";
                    break;
                case 2228:
                    msg = "RFH_HEADER_FIELD_ERROR";
                    break;
                case 2229:
                    msg = "RAS_PROPERTY_ERROR";
                    break;
                // Neither 2230 nor 2231 has a section. Both skip every label and return the
                // initial null.
                case 2232:
                    msg = "UNIT_OF_WORK_NOT_STARTED";
                    break;
                case 2233:
                    // A name that ends in OK, for a non-zero code. The method returns it exactly
                    // as it does error names. Whether it counts as success is the caller's
                    // decision.
                    msg = "CHANNEL_AUTO_DEF_OK";
                    break;
                case 2234:
                    msg = "CHANNEL_AUTO_DEF_ERROR";
                    break;
                case 2235:
                    msg = "CFH_ERROR";
                    break;
                case 2236:
                    msg = "CFIL_ERROR";
                    break;
                case 2237:
                    msg = "CFIN_ERROR";
                    break;
                case 2238:
                    msg = "CFSL_ERROR";
                    break;
                case 2239:
                    msg = "CFST_ERROR";
                    break;
                // 2240 is skipped after CFST_ERROR, so that input returns null.
                case 2241:
                    msg = "INCOMPLETE_GROUP";
                    break;
                case 2242:
                    msg = "INCOMPLETE_MESSAGE";
                    break;
                case 2243:
                    msg = "INCONSISTENT_CCSIDS";
                    break;
                case 2244:
                    msg = "INCONSISTENT_ENCODING";
                    break;
                case 2245:
                    msg = "INCONSISTENT_UOW";
                    break;
                case 2246:
                    msg = "INVALID_MSG_UNDER_CURSOR";
                    break;
                case 2247:
                    msg = "MATCH_OPTIONS_ERROR";
                    break;
                case 2248:
                    msg = "MDE_ERROR";
                    break;
                case 2249:
                    msg = "MSG_FLAGS_ERROR";
                    break;
                case 2250:
                    msg = "MSG_SEQ_NUMBER_ERROR";
                    break;
                case 2251:
                    msg = "OFFSET_ERROR";
                    break;
                case 2252:
                    msg = "ORIGINAL_LENGTH_ERROR";
                    break;
                case 2253:
                    msg = "SEGMENT_LENGTH_ZERO";
                    break;
                // 2254 has no label between SEGMENT_LENGTH_ZERO and UOW_NOT_AVAILABLE, and it
                // yields null.
                case 2255:
                    msg = "UOW_NOT_AVAILABLE";
                    break;
                case 2256:
                    msg = "WRONG_GMO_VERSION";
                    break;
                case 2257:
                    msg = "WRONG_MD_VERSION";
                    break;
                case 2258:
                    msg = "GROUP_ID_ERROR";
                    break;
                case 2259:
                    msg = "INCONSISTENT_BROWSE";
                    break;
                case 2260:
                    msg = "XQH_ERROR";
                    break;
                case 2261:
                    msg = "SRC_ENV_ERROR";
                    break;
                case 2262:
                    msg = "SRC_NAME_ERROR";
                    break;
                case 2263:
                    msg = "DEST_ENV_ERROR";
                    break;
                case 2264:
                    msg = "DEST_NAME_ERROR";
                    break;
                case 2265:
                    msg = "TM_ERROR";
                    break;
                case 2266:
                    msg = "CLUSTER_EXIT_ERROR";
                    break;
                case 2267:
                    msg = "CLUSTER_EXIT_LOAD_ERROR";
                    break;
                case 2268:
                    msg = "CLUSTER_PUT_INHIBITED";
                    break;
                case 2269:
                    msg = "CLUSTER_RESOURCE_ERROR";
                    break;
                case 2270:
                    msg = "NO_DESTINATIONS_AVAILABLE";
                    break;
                case 2271:
                    msg = "CONN_TAG_IN_USE";
                    break;
                case 2272:
                    msg = "PARTIALLY_CONVERTED";
                    break;
                case 2273:
                    msg = "CONNECTION_ERROR";
                    break;
                case 2274:
                    msg = "OPTION_ENVIRONMENT_ERROR";
                    break;
                // 2275 and 2276 are unlabelled. The labels continue at 2277 after
                // OPTION_ENVIRONMENT_ERROR at 2274.
                case 2277:
                    msg = "CD_ERROR";
                    break;
                case 2278:
                    msg = "CLIENT_CONN_ERROR";
                    break;
                case 2279:
                    msg = "CHANNEL_STOPPED_BY_USER";
                    break;
                case 2280:
                    msg = "HCONFIG_ERROR";
                    break;
                case 2281:
                    msg = "FUNCTION_ERROR";
                    break;
                case 2282:
                    msg = "CHANNEL_STARTED";
                    break;
                case 2283:
                    msg = "CHANNEL_STOPPED";
                    break;
                case 2284:
                    msg = "CHANNEL_CONV_ERROR";
                    break;
                case 2285:
                    msg = "SERVICE_NOT_AVAILABLE";
                    break;
                case 2286:
                    msg = "INITIALIZATION_FAILED";
                    break;
                case 2287:
                    msg = "TERMINATION_FAILED";
                    break;
                case 2288:
                    msg = "UNKNOWN_Q_NAME";
                    break;
                case 2289:
                    msg = "SERVICE_ERROR";
                    break;
                case 2290:
                    msg = "Q_ALREADY_EXISTS";
                    break;
                case 2291:
                    msg = "USER_ID_NOT_AVAILABLE";
                    break;
                case 2292:
                    msg = "UNKNOWN_ENTITY";
                    break;
                case 2293:
                    msg = "UNKNOWN_AUTH_ENTITY";
                    break;
                case 2294:
                    msg = "UNKNOWN_REF_OBJECT";
                    break;
                case 2295:
                    msg = "CHANNEL_ACTIVATED";
                    break;
                case 2296:
                    msg = "CHANNEL_NOT_ACTIVATED";
                    break;
                case 2297:
                    msg = "UOW_CANCELED";
                    break;
                case 2298:
                    msg = "FUNCTION_NOT_SUPPORTED";
                    break;
                case 2299:
                    msg = "SELECTOR_TYPE_ERROR";
                    break;
                case 2300:
                    msg = "COMMAND_TYPE_ERROR";
                    break;
                case 2301:
                    msg = "MULTIPLE_INSTANCE_ERROR";
                    break;
                case 2302:
                    msg = "SYSTEM_ITEM_NOT_ALTERABLE";
                    break;
                case 2303:
                    msg = "BAG_CONVERSION_ERROR";
                    break;
                case 2304:
                    msg = "SELECTOR_OUT_OF_RANGE";
                    break;
                case 2305:
                    msg = "SELECTOR_NOT_UNIQUE";
                    break;
                case 2306:
                    msg = "INDEX_NOT_PRESENT";
                    break;
                case 2307:
                    msg = "STRING_ERROR";
                    break;
                case 2308:
                    msg = "ENCODING_NOT_SUPPORTED";
                    break;
                case 2309:
                    msg = "SELECTOR_NOT_PRESENT";
                    break;
                case 2310:
                    msg = "OUT_SELECTOR_ERROR";
                    break;
                case 2311:
                    msg = "STRING_TRUNCATED";
                    break;
                case 2312:
                    msg = "SELECTOR_WRONG_TYPE";
                    break;
                case 2313:
                    msg = "INCONSISTENT_ITEM_TYPE";
                    break;
                case 2314:
                    msg = "INDEX_ERROR";
                    break;
                case 2315:
                    msg = "SYSTEM_BAG_NOT_ALTERABLE";
                    break;
                case 2316:
                    msg = "ITEM_COUNT_ERROR";
                    break;
                case 2317:
                    msg = "FORMAT_NOT_SUPPORTED";
                    break;
                case 2318:
                    msg = "SELECTOR_NOT_SUPPORTED";
                    break;
                case 2319:
                    msg = "ITEM_VALUE_ERROR";
                    break;
                case 2320:
                    msg = "HBAG_ERROR";
                    break;
                case 2321:
                    msg = "PARAMETER_MISSING";
                    break;
                case 2322:
                    msg = "CMD_SERVER_NOT_AVAILABLE";
                    break;
                case 2323:
                    msg = "STRING_LENGTH_ERROR";
                    break;
                case 2324:
                    msg = "INQUIRY_COMMAND_ERROR";
                    break;
                case 2325:
                    msg = "NESTED_BAG_NOT_SUPPORTED";
                    break;
                case 2326:
                    msg = "BAG_WRONG_TYPE";
                    break;
                case 2327:
                    msg = "ITEM_TYPE_ERROR";
                    break;
                case 2328:
                    msg = "SYSTEM_BAG_NOT_DELETABLE";
                    break;
                case 2329:
                    msg = "SYSTEM_ITEM_NOT_DELETABLE";
                    break;
                case 2330:
                    msg = "CODED_CHAR_SET_ID_ERROR";
                    break;
                case 2331:
                    msg = "MSG_TOKEN_ERROR";
                    break;
                case 2332:
                    msg = "MISSING_WIH";
                    break;
                case 2333:
                    msg = "WIH_ERROR";
                    break;
                case 2334:
                    msg = "RFH_ERROR";
                    break;
                case 2335:
                    msg = "RFH_STRING_ERROR";
                    break;
                case 2336:
                    msg = "RFH_COMMAND_ERROR";
                    break;
                case 2337:
                    msg = "RFH_PARM_ERROR";
                    break;
                case 2338:
                    msg = "RFH_DUPLICATE_PARM";
                    break;
                case 2339:
                    msg = "RFH_PARM_MISSING";
                    break;
                case 2340:
                    msg = "CHAR_CONVERSION_ERROR";
                    break;
                case 2341:
                    msg = "UCS2_CONVERSION_ERROR";
                    break;
                case 2342:
                    msg = "DB2_NOT_AVAILABLE";
                    break;
                case 2343:
                    msg = "OBJECT_NOT_UNIQUE";
                    break;
                case 2344:
                    msg = "CONN_TAG_NOT_RELEASED";
                    break;
                case 2345:
                    msg = "CF_NOT_AVAILABLE";
                    break;
                case 2346:
                    msg = "CF_STRUC_IN_USE";
                    break;
                case 2347:
                    msg = "CF_STRUC_LIST_HDR_IN_USE";
                    break;
                case 2348:
                    msg = "CF_STRUC_AUTH_FAILED";
                    break;
                case 2349:
                    msg = "CF_STRUC_ERROR";
                    break;
                case 2350:
                    msg = "CONN_TAG_NOT_USABLE";
                    break;
                case 2351:
                    msg = "GLOBAL_UOW_CONFLICT";
                    break;
                case 2352:
                    msg = "LOCAL_UOW_CONFLICT";
                    break;
                case 2353:
                    msg = "HANDLE_IN_USE_FOR_UOW";
                    break;
                case 2354:
                    msg = "UOW_ENLISTMENT_ERROR";
                    break;
                case 2355:
                    msg = "UOW_MIX_NOT_SUPPORTED";
                    break;
                case 2356:
                    msg = "WXP_ERROR";
                    break;
                case 2357:
                    msg = "CURRENT_RECORD_ERROR";
                    break;
                case 2358:
                    msg = "NEXT_OFFSET_ERROR";
                    break;
                case 2359:
                    msg = "NO_RECORD_AVAILABLE";
                    break;
                case 2360:
                    msg = "OBJECT_LEVEL_INCOMPATIBLE";
                    break;
                case 2361:
                    msg = "NEXT_RECORD_ERROR";
                    break;
                case 2362:
                    msg = "BACKOUT_THRESHOLD_REACHED";
                    break;
                case 2363:
                    msg = "MSG_NOT_MATCHED";
                    break;
                case 2364:
                    msg = "JMS_FORMAT_ERROR";
                    break;
                case 2365:
                    msg = "SEGMENTS_NOT_SUPPORTED";
                    break;
                case 2366:
                    msg = "WRONG_CF_LEVEL";
                    break;
                case 2367:
                    msg = "CONFIG_CREATE_OBJECT";
                    break;
                case 2368:
                    msg = "CONFIG_CHANGE_OBJECT";
                    break;
                case 2369:
                    msg = "CONFIG_DELETE_OBJECT";
                    break;
                case 2370:
                    msg = "CONFIG_REFRESH_OBJECT";
                    break;
                case 2371:
                    msg = "CHANNEL_SSL_ERROR";
                    break;
                case 2372:
                    msg = "PARTICIPANT_NOT_DEFINED";
                    break;
                case 2373:
                    msg = "CF_STRUC_FAILED";
                    break;
                case 2374:
                    msg = "API_EXIT_ERROR";
                    break;
                case 2375:
                    msg = "API_EXIT_INIT_ERROR";
                    break;
                case 2376:
                    msg = "API_EXIT_TERM_ERROR";
                    break;
                case 2377:
                    msg = "EXIT_REASON_ERROR";
                    break;
                case 2378:
                    msg = "RESERVED_VALUE_ERROR";
                    break;
                case 2379:
                    msg = "NO_DATA_AVAILABLE";
                    break;
                case 2380:
                    msg = "SCO_ERROR";
                    break;
                case 2381:
                    msg = "KEY_REPOSITORY_ERROR";
                    break;
                case 2382:
                    msg = "CRYPTO_HARDWARE_ERROR";
                    break;
                case 2383:
                    msg = "AUTH_INFO_REC_COUNT_ERROR";
                    break;
                case 2384:
                    msg = "AUTH_INFO_REC_ERROR";
                    break;
                case 2385:
                    msg = "AIR_ERROR";
                    break;
                case 2386:
                    msg = "AUTH_INFO_TYPE_ERROR";
                    break;
                case 2387:
                    msg = "AUTH_INFO_CONN_NAME_ERROR";
                    break;
                case 2388:
                    msg = "LDAP_USER_NAME_ERROR";
                    break;
                case 2389:
                    // The text ends in ERR, not ERROR. Exact-match comparisons on the returned
                    // string must use this shortened form.
                    msg = "LDAP_USER_NAME_LENGTH_ERR";
                    break;
                case 2390:
                    msg = "LDAP_PASSWORD_ERROR";
                    break;
                case 2391:
                    msg = "SSL_ALREADY_INITIALIZED";
                    break;
                case 2392:
                    msg = "SSL_CONFIG_ERROR";
                    break;
                case 2393:
                    msg = "SSL_INITIALIZATION_ERROR";
                    break;
                case 2394:
                    msg = "Q_INDEX_TYPE_ERROR";
                    break;
                case 2395:
                    msg = "CFBS_ERROR";
                    break;
                case 2396:
                    msg = "SSL_NOT_ALLOWED";
                    break;
                case 2397:
                    msg = "JSSE_ERROR";
                    break;
                case 2398:
                    msg = "SSL_PEER_NAME_MISMATCH";
                    break;
                case 2399:
                    msg = "SSL_PEER_NAME_ERROR";
                    break;
                case 2400:
                    msg = "UNSUPPORTED_CIPHER_SUITE";
                    break;
                case 2401:
                    msg = "SSL_CERTIFICATE_REVOKED";
                    break;
                case 2402:
                    msg = "SSL_CERT_STORE_ERROR";
                    break;
                // 2403, 2404 and 2405 have no sections, so each returns null. The run resumes at
                // 2406.
                case 2406:
                    msg = "CLIENT_EXIT_LOAD_ERROR";
                    break;
                case 2407:
                    msg = "CLIENT_EXIT_ERROR";
                    break;
                case 2408:
                    msg = "UOW_COMMITTED";
                    break;
                case 2409:
                    msg = "SSL_KEY_RESET_ERROR";
                    break;
                case 2410:
                    msg = "UNKNOWN_COMPONENT_NAME";
                    break;
                case 2411:
                    msg = "LOGGER_STATUS";
                    break;
                case 2412:
                    msg = "COMMAND_MQSC";
                    break;
                case 2413:
                    msg = "COMMAND_PCF";
                    break;
                case 2414:
                    msg = "CFIF_ERROR";
                    break;
                case 2415:
                    msg = "CFSF_ERROR";
                    break;
                case 2416:
                    msg = "CFGR_ERROR";
                    break;
                case 2417:
                    msg = "MSG_NOT_ALLOWED_IN_GROUP";
                    break;
                case 2418:
                    msg = "FILTER_OPERATOR_ERROR";
                    break;
                case 2419:
                    msg = "NESTED_SELECTOR_ERROR";
                    break;
                case 2420:
                    msg = "EPH_ERROR";
                    break;
                case 2421:
                    msg = "RFH_FORMAT_ERROR";
                    break;
                case 2422:
                    msg = "CFBF_ERROR";
                    break;
                case 2423:
                    msg = "CLIENT_CHANNEL_CONFLICT";
                    break;
                case 2424:
                    msg = "SD_ERROR";
                    break;
                case 2425:
                    msg = "TOPIC_STRING_ERROR";
                    break;
                case 2426:
                    msg = "STS_ERROR";
                    break;
                // 2427 is missing between STS_ERROR and NO_SUBSCRIPTION, so that value returns
                // null.
                case 2428:
                    msg = "NO_SUBSCRIPTION";
                    break;
                case 2429:
                    msg = "SUBSCRIPTION_IN_USE";
                    break;
                case 2430:
                    msg = "STAT_TYPE_ERROR";
                    break;
                case 2431:
                    msg = "SUB_USER_DATA_ERROR";
                    break;
                case 2432:
                    msg = "SUB_ALREADY_EXISTS";
                    break;
                // 2433 has no label, and an input of 2433 leaves msg at null.
                case 2434:
                    msg = "IDENTITY_MISMATCH";
                    break;
                case 2435:
                    msg = "ALTER_SUB_ERROR";
                    break;
                case 2436:
                    msg = "DURABILITY_NOT_ALLOWED";
                    break;
                case 2437:
                    msg = "NO_RETAINED_MSG";
                    break;
                case 2438:
                    msg = "SRO_ERROR";
                    break;
                // 2439 is skipped between SRO_ERROR and SUB_NAME_ERROR, so it yields null.
                case 2440:
                    msg = "SUB_NAME_ERROR";
                    break;
                case 2441:
                    msg = "OBJECT_STRING_ERROR";
                    break;
                case 2442:
                    msg = "PROPERTY_NAME_ERROR";
                    break;
                case 2443:
                    msg = "SEGMENTATION_NOT_ALLOWED";
                    break;
                case 2444:
                    msg = "CBD_ERROR";
                    break;
                case 2445:
                    msg = "CTLO_ERROR";
                    break;
                case 2446:
                    msg = "NO_CALLBACKS_ACTIVE";
                    break;
                // 2447 is unlabelled, so the labels go from NO_CALLBACKS_ACTIVE at 2446 straight
                // to 2448.
                case 2448:
                    msg = "CALLBACK_NOT_REGISTERED";
                    break;
                // Eight values, 2449 through 2456, have no sections and return null. The next
                // label after CALLBACK_NOT_REGISTERED is 2457.
                case 2457:
                    msg = "OPTIONS_CHANGED";
                    break;
                case 2458:
                    msg = "READ_AHEAD_MSGS";
                    break;
                case 2459:
                    msg = "SELECTOR_SYNTAX_ERROR";
                    break;
                case 2460:
                    msg = "HMSG_ERROR";
                    break;
                case 2461:
                    msg = "CMHO_ERROR";
                    break;
                case 2462:
                    msg = "DMHO_ERROR";
                    break;
                case 2463:
                    msg = "SMPO_ERROR";
                    break;
                case 2464:
                    msg = "IMPO_ERROR";
                    break;
                case 2465:
                    msg = "PROPERTY_NAME_TOO_BIG";
                    break;
                case 2466:
                    msg = "PROP_VALUE_NOT_CONVERTED";
                    break;
                case 2467:
                    msg = "PROP_TYPE_NOT_SUPPORTED";
                    break;
                // 2468 has no label between PROP_TYPE_NOT_SUPPORTED and PROPERTY_VALUE_TOO_BIG, so
                // it returns null.
                case 2469:
                    msg = "PROPERTY_VALUE_TOO_BIG";
                    break;
                case 2470:
                    msg = "PROP_CONV_NOT_SUPPORTED";
                    break;
                case 2471:
                    msg = "PROPERTY_NOT_AVAILABLE";
                    break;
                case 2472:
                    msg = "PROP_NUMBER_FORMAT_ERROR";
                    break;
                case 2473:
                    msg = "PROPERTY_TYPE_ERROR";
                    break;
                // 2474, 2475, 2476 and 2477 are all unlabelled. Each returns null, and the run
                // resumes here.
                case 2478:
                    msg = "PROPERTIES_TOO_BIG";
                    break;
                case 2479:
                    msg = "PUT_NOT_RETAINED";
                    break;
                case 2480:
                    // The returned text contains TARGTYPE exactly as written here. A caller
                    // matching on this name must use the same spelling.
                    msg = "ALIAS_TARGTYPE_CHANGED";
                    break;
                case 2481:
                    msg = "DMPO_ERROR";
                    break;
                case 2482:
                    msg = "PD_ERROR";
                    break;
                case 2483:
                    msg = "CALLBACK_TYPE_ERROR";
                    break;
                case 2484:
                    msg = "CBD_OPTIONS_ERROR";
                    break;
                case 2485:
                    msg = "MAX_MSG_LENGTH_ERROR";
                    break;
                case 2486:
                    msg = "CALLBACK_ROUTINE_ERROR";
                    break;
                case 2487:
                    msg = "CALLBACK_LINK_ERROR";
                    break;
                case 2488:
                    msg = "OPERATION_ERROR";
                    break;
                case 2489:
                    msg = "BMHO_ERROR";
                    break;
                case 2490:
                    msg = "UNSUPPORTED_PROPERTY";
                    break;
                // 2491 is skipped after UNSUPPORTED_PROPERTY, so an input of 2491 returns null.
                case 2492:
                    msg = "PROP_NAME_NOT_CONVERTED";
                    break;
                // 2493 has no section between PROP_NAME_NOT_CONVERTED and GET_ENABLED, and it
                // yields null.
                case 2494:
                    msg = "GET_ENABLED";
                    break;
                case 2495:
                    msg = "MODULE_NOT_FOUND";
                    break;
                case 2496:
                    msg = "MODULE_INVALID";
                    break;
                case 2497:
                    msg = "MODULE_ENTRY_NOT_FOUND";
                    break;
                case 2498:
                    msg = "MIXED_CONTENT_NOT_ALLOWED";
                    break;
                case 2499:
                    msg = "MSG_HANDLE_IN_USE";
                    break;
                case 2500:
                    msg = "HCONN_ASYNC_ACTIVE";
                    break;
                case 2501:
                    msg = "MHBO_ERROR";
                    break;
                case 2502:
                    msg = "PUBLICATION_FAILURE";
                    break;
                case 2503:
                    msg = "SUB_INHIBITED";
                    break;
                case 2504:
                    msg = "SELECTOR_ALWAYS_FALSE";
                    break;
                // Neither 2505 nor 2506 has a label. Both return null, and the run picks up again
                // at 2507.
                case 2507:
                    msg = "XEPO_ERROR";
                    break;
                // 2508 is unlabelled, so the labels go from 2507 to 2509.
                case 2509:
                    msg = "DURABILITY_NOT_ALTERABLE";
                    break;
                case 2510:
                    msg = "TOPIC_NOT_ALTERABLE";
                    break;
                // 2511 has no section between TOPIC_NOT_ALTERABLE and SUBLEVEL_NOT_ALTERABLE, so
                // it returns null.
                case 2512:
                    msg = "SUBLEVEL_NOT_ALTERABLE";
                    break;
                case 2513:
                    // Another shortened ERR suffix. The returned text is PROPERTY_NAME_LENGTH_ERR,
                    // and exact comparisons must match it.
                    msg = "PROPERTY_NAME_LENGTH_ERR";
                    break;
                case 2514:
                    msg = "DUPLICATE_GROUP_SUB";
                    break;
                case 2515:
                    msg = "GROUPING_NOT_ALTERABLE";
                    break;
                case 2516:
                    msg = "SELECTOR_INVALID_FOR_TYPE";
                    break;
                case 2517:
                    msg = "HOBJ_QUIESCED";
                    break;
                case 2518:
                    msg = "HOBJ_QUIESCED_NO_MSGS";
                    break;
                case 2519:
                    msg = "SELECTION_STRING_ERROR";
                    break;
                case 2520:
                    msg = "RES_OBJECT_STRING_ERROR";
                    break;
                case 2521:
                    msg = "CONNECTION_SUSPENDED";
                    break;
                case 2522:
                    msg = "INVALID_DESTINATION";
                    break;
                case 2523:
                    msg = "INVALID_SUBSCRIPTION";
                    break;
                case 2524:
                    msg = "SELECTOR_NOT_ALTERABLE";
                    break;
                case 2525:
                    msg = "RETAINED_MSG_Q_ERROR";
                    break;
                case 2526:
                    msg = "RETAINED_NOT_DELIVERED";
                    break;
                case 2527:
                    // This name also ends in ERR instead of ERROR, so callers comparing text must
                    // use RFH_RESTRICTED_FORMAT_ERR exactly.
                    msg = "RFH_RESTRICTED_FORMAT_ERR";
                    break;
                case 2528:
                    msg = "CONNECTION_STOPPED";
                    break;
                case 2529:
                    msg = "ASYNC_UOW_CONFLICT";
                    break;
                case 2530:
                    msg = "ASYNC_XA_CONFLICT";
                    break;
                case 2531:
                    msg = "PUBSUB_INHIBITED";
                    break;
                case 2532:
                    msg = "MSG_HANDLE_COPY_FAILURE";
                    break;
                case 2533:
                    msg = "DEST_CLASS_NOT_ALTERABLE";
                    break;
                case 2534:
                    msg = "OPERATION_NOT_ALLOWED";
                    break;
                case 2535:
                    msg = "ACTION_ERROR";
                    break;
                // 2536 is skipped between ACTION_ERROR and CHANNEL_NOT_AVAILABLE, so that value
                // yields null.
                case 2537:
                    msg = "CHANNEL_NOT_AVAILABLE";
                    break;
                case 2538:
                    msg = "HOST_NOT_AVAILABLE";
                    break;
                case 2539:
                    msg = "CHANNEL_CONFIG_ERROR";
                    break;
                case 2540:
                    msg = "UNKNOWN_CHANNEL_NAME";
                    break;
                case 2541:
                    msg = "LOOPING_PUBLICATION";
                    break;
                case 2542:
                    msg = "ALREADY_JOINED";
                    break;
                // The first run ends at 2542. Every value from 2543 through 6099 has no label and
                // returns null. The second run starts here and, unlike the first, has no holes:
                // each value from 6100 through 6129 has its own section.
                case 6100:
                    msg = "REOPEN_EXCL_INPUT_ERROR";
                    break;
                case 6101:
                    msg = "REOPEN_INQUIRE_ERROR";
                    break;
                case 6102:
                    // The returned name ends in ERR. A caller matching this result by string must
                    // use REOPEN_SAVED_CONTEXT_ERR exactly.
                    msg = "REOPEN_SAVED_CONTEXT_ERR";
                    break;
                case 6103:
                    msg = "REOPEN_TEMPORARY_Q_ERROR";
                    break;
                case 6104:
                    msg = "ATTRIBUTE_LOCKED";
                    break;
                case 6105:
                    msg = "CURSOR_NOT_VALID";
                    break;
                case 6106:
                    msg = "ENCODING_ERROR";
                    break;
                case 6107:
                    msg = "STRUC_ID_ERROR";
                    break;
                case 6108:
                    // This code is mapped to the text NULL_POINTER, which is returned as an
                    // ordinary string. No exception is raised for it, just as none is raised for
                    // any other input.
                    msg = "NULL_POINTER";
                    break;
                case 6109:
                    msg = "NO_CONNECTION_REFERENCE";
                    break;
                case 6110:
                    msg = "NO_BUFFER";
                    break;
                case 6111:
                    msg = "BINARY_DATA_LENGTH_ERROR";
                    break;
                case 6112:
                    msg = "BUFFER_NOT_AUTOMATIC";
                    break;
                case 6113:
                    msg = "INSUFFICIENT_BUFFER";
                    break;
                case 6114:
                    msg = "INSUFFICIENT_DATA";
                    break;
                case 6115:
                    msg = "DATA_TRUNCATED";
                    break;
                case 6116:
                    msg = "ZERO_LENGTH";
                    break;
                case 6117:
                    msg = "NEGATIVE_LENGTH";
                    break;
                case 6118:
                    msg = "NEGATIVE_OFFSET";
                    break;
                case 6119:
                    msg = "INCONSISTENT_FORMAT";
                    break;
                case 6120:
                    msg = "INCONSISTENT_OBJECT_STATE";
                    break;
                case 6121:
                    msg = "CONTEXT_OBJECT_NOT_VALID";
                    break;
                case 6122:
                    msg = "CONTEXT_OPEN_ERROR";
                    break;
                case 6123:
                    msg = "STRUC_LENGTH_ERROR";
                    break;
                case 6124:
                    msg = "NOT_CONNECTED";
                    break;
                case 6125:
                    msg = "NOT_OPEN";
                    break;
                case 6126:
                    msg = "DISTRIBUTION_LIST_EMPTY";
                    break;
                case 6127:
                    msg = "INCONSISTENT_OPEN_OPTIONS";
                    break;
                case 6128:
                    msg = "WRONG_VERSION";
                    break;
                case 6129:
                    // 6129 is the highest label in the switch. 6130, and every larger value up to
                    // long.MaxValue, matches nothing and returns null.
                    msg = "REFERENCE_ERROR";
                    break;
            }
            // This is the single exit. It returns either the literal assigned in the one matching
            // section or the null set at the start. The method keeps no record of earlier calls,
            // so the same Rc always gives the same text.
            return msg;
        }
    }
}
