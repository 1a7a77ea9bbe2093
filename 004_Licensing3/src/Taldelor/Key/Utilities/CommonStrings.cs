/*
 * Maps message keys to translated text held in a static dictionary, and converts booleans and
 * integer lists to and from their string forms. All text lookups in the class go through
 * GetMessage. It sends the KEY_FORMAT key to BuildMachineID and every other key to
 * GetLocalizedMessage. GetLocalizedMessage tries the current UI culture, then its parent culture,
 * then defaultLanguage, and returns an empty string when none of them matches. BuildMachineID
 * derives a digit from 1 to 7 from today's week and weekday, translates KEY_FORMAT plus that
 * digit, and appends a random number that is zero or negative, so its output changes between
 * calls. The fields are set once when the type is initialized, most of them from StringTable, and
 * the methods keep no other state.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using App.Strings;

namespace Taldelor.Key.Utilities
{
    /// <summary>
    /// Contains constant string fields and methods to translate and return content of these strings.
    /// </summary>
    public static class CommonStrings
    {
        #region Constants

        /// <summary>
        /// Last-resort language suffix, tried by GetLocalizedMessage after the UI culture and its
        /// parent culture. KEY_STRINGS uses the default ordinal, case-sensitive string comparer, so
        /// this value must match the case of the suffixes stored there exactly; "en" would not find
        /// an "EN" entry.
        /// </summary>
        private static string defaultLanguage = "EN";
        /// <summary>
        /// Prefix tested against the upper-cased UI culture name. On a match the name is replaced
        /// by KEY_CHINESE_CODE before the first lookup, so every culture whose name starts this way
        /// reads the same entries. ToUpper and StartsWith are both culture-sensitive here, and the
        /// prefix is compared against upper-case text, so only an upper-case prefix can match.
        /// </summary>
        private static readonly string KEY_CHINESE = StringTable.GetString152();
        /// <summary>
        /// Language suffix used in place of the culture name when KEY_CHINESE matches. It affects
        /// only the first lookup; the parent-culture fallback still uses the parent's real name.
        /// </summary>
        private static readonly string KEY_CHINESE_CODE = StringTable.GetString153();
        /// <summary>
        /// Goes between a message key and a language suffix to form a KEY_STRINGS key, as in key +
        /// SEPARATOR + "EN" for the default language. Lookups find only entries whose keys were
        /// built with this same separator; otherwise they fall through to the empty string.
        /// </summary>
        private static readonly string SEPARATOR = StringTable.GetString154();
        /// <summary>
        /// Inserted by BuildMachineID between the translated format text and the random number.
        /// </summary>
        private static readonly string INDENT = StringTable.GetString156();
        /// <summary>
        /// Delimiter that FromList puts between numbers. ToIntegerArray splits on a literal ','
        /// instead, so it can read FromList's output back only when this field holds that
        /// character.
        /// </summary>
        private static readonly string COMMA = StringTable.GetString159();
        /// <summary>
        /// Translation table. Each key is a message key, SEPARATOR and a language suffix; each
        /// value is the text returned to callers. The collection initializer fills it once by
        /// calling Add for each pair. If two pairs ever produced the same key, Add would throw and
        /// the whole type would fail to initialize, so new entries need unique keys. Distinct keys
        /// may share a value, and some pairs below reuse the same StringTable entry as their value.
        /// Within this class it is only read, through GetLocalizedMessage.
        /// </summary>
        private static Dictionary<string, string> KEY_STRINGS = new Dictionary<string, string>
        {
            { StringTable.GetString170(), StringTable.GetString171() },
            { StringTable.GetString172(), StringTable.GetString173() },
            { StringTable.GetString174(), StringTable.GetString175() },
            { StringTable.GetString176(), StringTable.GetString177() },
            { StringTable.GetString178(), StringTable.GetString179() },
            { StringTable.GetString180(), StringTable.GetString181() },
            { StringTable.GetString182(), StringTable.GetString183() },
            { StringTable.GetString184(), StringTable.GetString185() },
            { StringTable.GetString186(), StringTable.GetString187() },
            { StringTable.GetString188(), StringTable.GetString189() },
            { StringTable.GetString190(), StringTable.GetString191() },
            { StringTable.GetString192(), StringTable.GetString193() },
            { StringTable.GetString194(), StringTable.GetString195() },
            { StringTable.GetString196(), StringTable.GetString197() },
            { StringTable.GetString198(), StringTable.GetString199() },
            { StringTable.GetString200(), StringTable.GetString201() },
            { StringTable.GetString202(), StringTable.GetString203() },
            { StringTable.GetString204(), StringTable.GetString205() },
            { StringTable.GetString206(), StringTable.GetString207() },
            { StringTable.GetString208(), StringTable.GetString209() },
            { StringTable.GetString210(), StringTable.GetString211() },
            { StringTable.GetString212(), StringTable.GetString213() },
            { StringTable.GetString214(), StringTable.GetString215() },
            { StringTable.GetString216(), StringTable.GetString217() },
            { StringTable.GetString218(), StringTable.GetString219() },
            { StringTable.GetString220(), StringTable.GetString221() },
            { StringTable.GetString222(), StringTable.GetString223() },
            { StringTable.GetString224(), StringTable.GetString225() },
            { StringTable.GetString226(), StringTable.GetString227() },
            { StringTable.GetString228(), StringTable.GetString229() },
            { StringTable.GetString230(), StringTable.GetString231() },
            { StringTable.GetString232(), StringTable.GetString233() },
            { StringTable.GetString234(), StringTable.GetString235() },
            { StringTable.GetString236(), StringTable.GetString237() },
            { StringTable.GetString238(), StringTable.GetString239() },
            { StringTable.GetString240(), StringTable.GetString241() },
            { StringTable.GetString242(), StringTable.GetString243() },
            { StringTable.GetString244(), StringTable.GetString245() },
            { StringTable.GetString246(), StringTable.GetString247() },
            { StringTable.GetString248(), StringTable.GetString249() },
            { StringTable.GetString250(), StringTable.GetString251() },
            { StringTable.GetString252(), StringTable.GetString253() },
            { StringTable.GetString254(), StringTable.GetString255() },
            { StringTable.GetString256(), StringTable.GetString257() },
            { StringTable.GetString258(), StringTable.GetString259() },
            { StringTable.GetString260(), StringTable.GetString261() },
            { StringTable.GetString262(), StringTable.GetString263() },
            { StringTable.GetString264(), StringTable.GetString265() },
            { StringTable.GetString266(), StringTable.GetString267() },
            { StringTable.GetString268(), StringTable.GetString269() },
            { StringTable.GetString270(), StringTable.GetString271() },
            { StringTable.GetString272(), StringTable.GetString273() },
            { StringTable.GetString274(), StringTable.GetString275() },
            { StringTable.GetString276(), StringTable.GetString277() },
            { StringTable.GetString278(), StringTable.GetString279() },
            { StringTable.GetString280(), StringTable.GetString281() },
            { StringTable.GetString282(), StringTable.GetString283() },
            { StringTable.GetString284(), StringTable.GetString285() },
            { StringTable.GetString286(), StringTable.GetString287() },
            { StringTable.GetString288(), StringTable.GetString289() },
            { StringTable.GetString290(), StringTable.GetString291() },
            { StringTable.GetString292(), StringTable.GetString293() },
            { StringTable.GetString294(), StringTable.GetString295() },
            { StringTable.GetString296(), StringTable.GetString297() },
            { StringTable.GetString298(), StringTable.GetString299() },
            { StringTable.GetString300(), StringTable.GetString301() },
            { StringTable.GetString302(), StringTable.GetString303() },
            { StringTable.GetString304(), StringTable.GetString305() },
            { StringTable.GetString306(), StringTable.GetString307() },
            { StringTable.GetString308(), StringTable.GetString309() },
            { StringTable.GetString310(), StringTable.GetString311() },
            { StringTable.GetString312(), StringTable.GetString313() },
            { StringTable.GetString314(), StringTable.GetString315() },
            { StringTable.GetString316(), StringTable.GetString317() },
            { StringTable.GetString318(), StringTable.GetString319() },
            { StringTable.GetString320(), StringTable.GetString321() },
            { StringTable.GetString322(), StringTable.GetString323() },
            { StringTable.GetString324(), StringTable.GetString325() },
            { StringTable.GetString326(), StringTable.GetString327() },
            { StringTable.GetString328(), StringTable.GetString329() },
            { StringTable.GetString330(), StringTable.GetString331() },
            { StringTable.GetString332(), StringTable.GetString333() },
            { StringTable.GetString334(), StringTable.GetString335() },
            { StringTable.GetString336(), StringTable.GetString337() },
            { StringTable.GetString338(), StringTable.GetString339() },
            { StringTable.GetString340(), StringTable.GetString341() },
            { StringTable.GetString342(), StringTable.GetString343() },
            { StringTable.GetString344(), StringTable.GetString345() },
            { StringTable.GetString346(), StringTable.GetString347() },
            { StringTable.GetString348(), StringTable.GetString349() },
            { StringTable.GetString350(), StringTable.GetString351() },
            { StringTable.GetString352(), StringTable.GetString353() },
            { StringTable.GetString354(), StringTable.GetString355() },
            { StringTable.GetString356(), StringTable.GetString357() },
            { StringTable.GetString358(), StringTable.GetString359() },
            { StringTable.GetString360(), StringTable.GetString361() },
            { StringTable.GetString362(), StringTable.GetString363() },
            { StringTable.GetString364(), StringTable.GetString365() },
            { StringTable.GetString366(), StringTable.GetString367() },
            { StringTable.GetString368(), StringTable.GetString369() },
            { StringTable.GetString370(), StringTable.GetString371() },
            { StringTable.GetString372(), StringTable.GetString373() },
            { StringTable.GetString374(), StringTable.GetString375() },
            { StringTable.GetString376(), StringTable.GetString377() },
            { StringTable.GetString378(), StringTable.GetString379() },
            { StringTable.GetString380(), StringTable.GetString381() },
            { StringTable.GetString382(), StringTable.GetString383() },
            { StringTable.GetString384(), StringTable.GetString385() },
            { StringTable.GetString386(), StringTable.GetString387() },
            { StringTable.GetString388(), StringTable.GetString389() },
            { StringTable.GetString390(), StringTable.GetString391() },
            { StringTable.GetString392(), StringTable.GetString393() },
            { StringTable.GetString394(), StringTable.GetString395() },
            { StringTable.GetString396(), StringTable.GetString397() },
            { StringTable.GetString398(), StringTable.GetString399() },
            { StringTable.GetString400(), StringTable.GetString401() },
            { StringTable.GetString402(), StringTable.GetString403() },
            { StringTable.GetString404(), StringTable.GetString405() },
            { StringTable.GetString406(), StringTable.GetString407() },
            { StringTable.GetString408(), StringTable.GetString409() },
            { StringTable.GetString410(), StringTable.GetString411() },
            { StringTable.GetString412(), StringTable.GetString413() },
            { StringTable.GetString414(), StringTable.GetString415() },
            { StringTable.GetString416(), StringTable.GetString417() },
            { StringTable.GetString418(), StringTable.GetString419() },
            { StringTable.GetString420(), StringTable.GetString421() },
            { StringTable.GetString422(), StringTable.GetString423() },
            { StringTable.GetString424(), StringTable.GetString425() },
            { StringTable.GetString426(), StringTable.GetString427() },
            { StringTable.GetString428(), StringTable.GetString429() },
            { StringTable.GetString430(), StringTable.GetString431() },
            { StringTable.GetString432(), StringTable.GetString433() },
            { StringTable.GetString434(), StringTable.GetString435() },
            { StringTable.GetString436(), StringTable.GetString437() },
            { StringTable.GetString438(), StringTable.GetString439() },
            { StringTable.GetString440(), StringTable.GetString441() },
            { StringTable.GetString442(), StringTable.GetString443() },
            { StringTable.GetString444(), StringTable.GetString445() },
            { StringTable.GetString446(), StringTable.GetString447() },
            { StringTable.GetString448(), StringTable.GetString449() },
            { StringTable.GetString450(), StringTable.GetString451() },
            { StringTable.GetString452(), StringTable.GetString453() },
            { StringTable.GetString454(), StringTable.GetString455() },
            { StringTable.GetString456(), StringTable.GetString457() },
            { StringTable.GetString458(), StringTable.GetString459() },
            { StringTable.GetString460(), StringTable.GetString461() },
            { StringTable.GetString462(), StringTable.GetString463() },
            { StringTable.GetString464(), StringTable.GetString465() },
            { StringTable.GetString466(), StringTable.GetString467() },
            { StringTable.GetString468(), StringTable.GetString469() },
            { StringTable.GetString470(), StringTable.GetString471() },
            { StringTable.GetString472(), StringTable.GetString473() },
            { StringTable.GetString474(), StringTable.GetString475() },
            { StringTable.GetString476(), StringTable.GetString477() },
            { StringTable.GetString478(), StringTable.GetString479() },
            { StringTable.GetString480(), StringTable.GetString481() },
            { StringTable.GetString482(), StringTable.GetString483() },
            { StringTable.GetString484(), StringTable.GetString485() },
            { StringTable.GetString486(), StringTable.GetString487() },
            { StringTable.GetString488(), StringTable.GetString489() },
            { StringTable.GetString490(), StringTable.GetString491() },
            { StringTable.GetString492(), StringTable.GetString493() },
            { StringTable.GetString494(), StringTable.GetString495() },
            { StringTable.GetString496(), StringTable.GetString497() },
            { StringTable.GetString498(), StringTable.GetString499() },
            { StringTable.GetString500(), StringTable.GetString501() },
            { StringTable.GetString502(), StringTable.GetString503() },
            { StringTable.GetString504(), StringTable.GetString505() },
            { StringTable.GetString506(), StringTable.GetString507() },
            { StringTable.GetString508(), StringTable.GetString509() },
            { StringTable.GetString510(), StringTable.GetString511() },
            { StringTable.GetString512(), StringTable.GetString513() },
            { StringTable.GetString514(), StringTable.GetString515() },
            { StringTable.GetString516(), StringTable.GetString517() },
            { StringTable.GetString518(), StringTable.GetString519() },
            { StringTable.GetString520(), StringTable.GetString521() },
            { StringTable.GetString522(), StringTable.GetString523() },
            { StringTable.GetString524(), StringTable.GetString525() },
            { StringTable.GetString526(), StringTable.GetString527() },
            { StringTable.GetString528(), StringTable.GetString529() },
            { StringTable.GetString530(), StringTable.GetString531() },
            { StringTable.GetString532(), StringTable.GetString533() },
            { StringTable.GetString534(), StringTable.GetString535() },
            { StringTable.GetString536(), StringTable.GetString537() },
            { StringTable.GetString538(), StringTable.GetString539() },
            { StringTable.GetString540(), StringTable.GetString541() },
            { StringTable.GetString542(), StringTable.GetString543() },
            { StringTable.GetString544(), StringTable.GetString545() },
            { StringTable.GetString546(), StringTable.GetString547() },
            { StringTable.GetString548(), StringTable.GetString549() },
            { StringTable.GetString550(), StringTable.GetString551() },
            { StringTable.GetString552(), StringTable.GetString553() },
            { StringTable.GetString554(), StringTable.GetString555() },
            { StringTable.GetString556(), StringTable.GetString557() },
            { StringTable.GetString558(), StringTable.GetString559() },
            { StringTable.GetString560(), StringTable.GetString561() },
            { StringTable.GetString562(), StringTable.GetString563() },
            { StringTable.GetString564(), StringTable.GetString565() },
            { StringTable.GetString566(), StringTable.GetString567() },
            { StringTable.GetString568(), StringTable.GetString569() },
            { StringTable.GetString570(), StringTable.GetString571() },
            { StringTable.GetString572(), StringTable.GetString573() },
            { StringTable.GetString574(), StringTable.GetString575() },
            { StringTable.GetString576(), StringTable.GetString577() },
            { StringTable.GetString578(), StringTable.GetString579() },
            { StringTable.GetString580(), StringTable.GetString581() },
            { StringTable.GetString582(), StringTable.GetString583() },
            { StringTable.GetString584(), StringTable.GetString585() },
            { StringTable.GetString586(), StringTable.GetString587() },
            { StringTable.GetString588(), StringTable.GetString589() },
            { StringTable.GetString590(), StringTable.GetString591() },
            { StringTable.GetString592(), StringTable.GetString593() },
            { StringTable.GetString594(), StringTable.GetString595() },
            { StringTable.GetString596(), StringTable.GetString597() },
            { StringTable.GetString598(), StringTable.GetString599() },
            { StringTable.GetString600(), StringTable.GetString601() },
            { StringTable.GetString602(), StringTable.GetString603() },
            { StringTable.GetString604(), StringTable.GetString605() },
            { StringTable.GetString606(), StringTable.GetString607() },
            { StringTable.GetString608(), StringTable.GetString609() },
            { StringTable.GetString610(), StringTable.GetString611() },
            { StringTable.GetString612(), StringTable.GetString613() },
            { StringTable.GetString614(), StringTable.GetString615() },
            { StringTable.GetString616(), StringTable.GetString617() },
            { StringTable.GetString618(), StringTable.GetString619() },
            { StringTable.GetString620(), StringTable.GetString621() },
            { StringTable.GetString622(), StringTable.GetString623() },
            { StringTable.GetString624(), StringTable.GetString625() },
            { StringTable.GetString626(), StringTable.GetString627() },
            { StringTable.GetString628(), StringTable.GetString629() },
            { StringTable.GetString630(), StringTable.GetString631() },
            { StringTable.GetString632(), StringTable.GetString633() },
            { StringTable.GetString634(), StringTable.GetString635() },
            { StringTable.GetString636(), StringTable.GetString637() },
            { StringTable.GetString638(), StringTable.GetString639() },
            { StringTable.GetString640(), StringTable.GetString641() },
            { StringTable.GetString642(), StringTable.GetString643() },
            { StringTable.GetString644(), StringTable.GetString645() },
            { StringTable.GetString646(), StringTable.GetString647() },
            { StringTable.GetString648(), StringTable.GetString649() },
            { StringTable.GetString650(), StringTable.GetString651() },
            { StringTable.GetString652(), StringTable.GetString653() },
            { StringTable.GetString654(), StringTable.GetString655() },
            { StringTable.GetString656(), StringTable.GetString657() },
            { StringTable.GetString658(), StringTable.GetString659() },
            { StringTable.GetString660(), StringTable.GetString661() },
            { StringTable.GetString662(), StringTable.GetString663() },
            { StringTable.GetString664(), StringTable.GetString665() },
            { StringTable.GetString666(), StringTable.GetString667() },
            { StringTable.GetString668(), StringTable.GetString669() },
            { StringTable.GetString670(), StringTable.GetString671() },
            { StringTable.GetString672(), StringTable.GetString673() },
            { StringTable.GetString674(), StringTable.GetString675() },
            { StringTable.GetString676(), StringTable.GetString677() },
            { StringTable.GetString678(), StringTable.GetString679() },
            { StringTable.GetString680(), StringTable.GetString681() },
            { StringTable.GetString682(), StringTable.GetString683() },
            { StringTable.GetString684(), StringTable.GetString685() },
            { StringTable.GetString686(), StringTable.GetString687() },
            { StringTable.GetString688(), StringTable.GetString689() },
            { StringTable.GetString690(), StringTable.GetString691() },
            { StringTable.GetString692(), StringTable.GetString693() },
            { StringTable.GetString694(), StringTable.GetString695() },
            { StringTable.GetString696(), StringTable.GetString697() },
            { StringTable.GetString698(), StringTable.GetString699() },
            { StringTable.GetString700(), StringTable.GetString701() },
            { StringTable.GetString702(), StringTable.GetString703() },
            { StringTable.GetString704(), StringTable.GetString705() },
            { StringTable.GetString706(), StringTable.GetString707() },
            { StringTable.GetString708(), StringTable.GetString709() },
            { StringTable.GetString710(), StringTable.GetString711() },
            { StringTable.GetString712(), StringTable.GetString713() },
            { StringTable.GetString714(), StringTable.GetString715() },
            { StringTable.GetString716(), StringTable.GetString717() },
            { StringTable.GetString718(), StringTable.GetString719() },
            { StringTable.GetString720(), StringTable.GetString721() },
            { StringTable.GetString722(), StringTable.GetString723() },
            { StringTable.GetString724(), StringTable.GetString725() },
            { StringTable.GetString726(), StringTable.GetString727() },
            { StringTable.GetString728(), StringTable.GetString729() },
            { StringTable.GetString730(), StringTable.GetString731() },
            { StringTable.GetString732(), StringTable.GetString733() },
            { StringTable.GetString734(), StringTable.GetString735() },
            { StringTable.GetString736(), StringTable.GetString725() },
            { StringTable.GetString737(), StringTable.GetString738() },
            { StringTable.GetString739(), StringTable.GetString740() },
            { StringTable.GetString741(), StringTable.GetString742() },
            { StringTable.GetString743(), StringTable.GetString744() },
            { StringTable.GetString745(), StringTable.GetString746() },
            { StringTable.GetString747(), StringTable.GetString748() },
            { StringTable.GetString749(), StringTable.GetString750() },
            { StringTable.GetString751(), StringTable.GetString752() },
            { StringTable.GetString753(), StringTable.GetString754() },
            { StringTable.GetString755(), StringTable.GetString756() },
            { StringTable.GetString757(), StringTable.GetString758() },
            { StringTable.GetString759(), StringTable.GetString760() },
            { StringTable.GetString761(), StringTable.GetString762() },
            { StringTable.GetString763(), StringTable.GetString764() },
            { StringTable.GetString765(), StringTable.GetString766() },
            { StringTable.GetString767(), StringTable.GetString768() },
            { StringTable.GetString769(), StringTable.GetString770() },
            { StringTable.GetString771(), StringTable.GetString772() },
            { StringTable.GetString773(), StringTable.GetString774() },
            { StringTable.GetString775(), StringTable.GetString776() },
            { StringTable.GetString777(), StringTable.GetString778() },
            { StringTable.GetString779(), StringTable.GetString780() },
            { StringTable.GetString781(), StringTable.GetString782() },
            { StringTable.GetString783(), StringTable.GetString784() },
            { StringTable.GetString785(), StringTable.GetString786() },
            { StringTable.GetString787(), StringTable.GetString788() },
            { StringTable.GetString789(), StringTable.GetString790() },
            { StringTable.GetString791(), StringTable.GetString792() },
            { StringTable.GetString793(), StringTable.GetString794() },
            { StringTable.GetString795(), StringTable.GetString796() },
            { StringTable.GetString797(), StringTable.GetString794() },
            { StringTable.GetString798(), StringTable.GetString799() },
            { StringTable.GetString800(), StringTable.GetString801() },
            { StringTable.GetString802(), StringTable.GetString803() },
            { StringTable.GetString804(), StringTable.GetString805() },
            { StringTable.GetString806(), StringTable.GetString807() },
            { StringTable.GetString808(), StringTable.GetString809() },
            { StringTable.GetString810(), StringTable.GetString811() },
            { StringTable.GetString812(), StringTable.GetString813() },
            { StringTable.GetString814(), StringTable.GetString815() },
            { StringTable.GetString816(), StringTable.GetString817() },
            { StringTable.GetString818(), StringTable.GetString819() },
            { StringTable.GetString820(), StringTable.GetString821() },
            { StringTable.GetString822(), StringTable.GetString823() },
            { StringTable.GetString824(), StringTable.GetString825() },
            { StringTable.GetString826(), StringTable.GetString827() },
            { StringTable.GetString828(), StringTable.GetString829() },
            { StringTable.GetString830(), StringTable.GetString831() },
            { StringTable.GetString832(), StringTable.GetString833() },
            { StringTable.GetString834(), StringTable.GetString835() },
            { StringTable.GetString836(), StringTable.GetString837() },
            { StringTable.GetString838(), StringTable.GetString839() },
            { StringTable.GetString840(), StringTable.GetString841() },
            { StringTable.GetString842(), StringTable.GetString843() },
            { StringTable.GetString844(), StringTable.GetString845() },
            { StringTable.GetString846(), StringTable.GetString847() },
            { StringTable.GetString848(), StringTable.GetString849() },
            { StringTable.GetString850(), StringTable.GetString851() },
            { StringTable.GetString852(), StringTable.GetString853() },
            { StringTable.GetString854(), StringTable.GetString853() },
            { StringTable.GetString855(), StringTable.GetString856() },
            { StringTable.GetString857(), StringTable.GetString858() },
            { StringTable.GetString859(), StringTable.GetString860() },
            { StringTable.GetString861(), StringTable.GetString862() },
            { StringTable.GetString863(), StringTable.GetString864() },
            { StringTable.GetString865(), StringTable.GetString866() },
            { StringTable.GetString867(), StringTable.GetString868() },
            { StringTable.GetString869(), StringTable.GetString870() },
            { StringTable.GetString871(), StringTable.GetString872() },
            { StringTable.GetString873(), StringTable.GetString874() },
            { StringTable.GetString875(), StringTable.GetString876() },
            { StringTable.GetString877(), StringTable.GetString876() },
            { StringTable.GetString878(), StringTable.GetString879() },
            { StringTable.GetString880(), StringTable.GetString881() },
            { StringTable.GetString882(), StringTable.GetString883() },
            { StringTable.GetString884(), StringTable.GetString885() },
            { StringTable.GetString886(), StringTable.GetString887() },
            { StringTable.GetString888(), StringTable.GetString889() },
            { StringTable.GetString890(), StringTable.GetString891() },
            { StringTable.GetString892(), StringTable.GetString893() },
            { StringTable.GetString894(), StringTable.GetString895() },
            { StringTable.GetString896(), StringTable.GetString897() },
            { StringTable.GetString898(), StringTable.GetString899() },
            { StringTable.GetString900(), StringTable.GetString901() },
            { StringTable.GetString902(), StringTable.GetString903() },
            { StringTable.GetString904(), StringTable.GetString905() },
            { StringTable.GetString906(), StringTable.GetString907() },
            { StringTable.GetString908(), StringTable.GetString909() },
            { StringTable.GetString910(), StringTable.GetString911() },
            { StringTable.GetString912(), StringTable.GetString913() },
            { StringTable.GetString914(), StringTable.GetString915() },
            { StringTable.GetString916(), StringTable.GetString917() },
            { StringTable.GetString918(), StringTable.GetString919() },
            { StringTable.GetString920(), StringTable.GetString921() },
            { StringTable.GetString922(), StringTable.GetString923() },
            { StringTable.GetString924(), StringTable.GetString925() },
            { StringTable.GetString926(), StringTable.GetString927() },
            { StringTable.GetString928(), StringTable.GetString929() },
            { StringTable.GetString930(), StringTable.GetString931() },
            { StringTable.GetString932(), StringTable.GetString933() },
            { StringTable.GetString934(), StringTable.GetString935() },
            { StringTable.GetString936(), StringTable.GetString937() },
            { StringTable.GetString938(), StringTable.GetString939() },
            { StringTable.GetString940(), StringTable.GetString941() },
            { StringTable.GetString942(), StringTable.GetString943() },
            { StringTable.GetString944(), StringTable.GetString945() },
            { StringTable.GetString946(), StringTable.GetString947() },
            { StringTable.GetString948(), StringTable.GetString949() },
            { StringTable.GetString950(), StringTable.GetString951() },
            { StringTable.GetString952(), StringTable.GetString953() },
            { StringTable.GetString954(), StringTable.GetString955() },
            { StringTable.GetString956(), StringTable.GetString957() },
            { StringTable.GetString958(), StringTable.GetString959() },
            { StringTable.GetString960(), StringTable.GetString961() },
            { StringTable.GetString962(), StringTable.GetString963() },
            { StringTable.GetString964(), StringTable.GetString965() },
            { StringTable.GetString966(), StringTable.GetString967() },
            { StringTable.GetString968(), StringTable.GetString969() },
            { StringTable.GetString970(), StringTable.GetString971() },
            { StringTable.GetString972(), StringTable.GetString973() },
            { StringTable.GetString974(), StringTable.GetString975() },
            { StringTable.GetString976(), StringTable.GetString977() },
            { StringTable.GetString978(), StringTable.GetString979() },
            { StringTable.GetString980(), StringTable.GetString981() },
            { StringTable.GetString982(), StringTable.GetString983() },
            { StringTable.GetString984(), StringTable.GetString985() },
            { StringTable.GetString986(), StringTable.GetString987() },
            { StringTable.GetString988(), StringTable.GetString989() },
            { StringTable.GetString990(), StringTable.GetString991() },
            { StringTable.GetString992(), StringTable.GetString993() },
            { StringTable.GetString994(), StringTable.GetString995() },
            { StringTable.GetString996(), StringTable.GetString997() },
            { StringTable.GetString998(), StringTable.GetString999() },
            { StringTable.GetString1000(), StringTable.GetString1001() },
            { StringTable.GetString1002(), StringTable.GetString1003() },
            { StringTable.GetString1004(), StringTable.GetString1005() },
            { StringTable.GetString1006(), StringTable.GetString1007() },
            { StringTable.GetString1008(), StringTable.GetString1009() },
            { StringTable.GetString1010(), StringTable.GetString1011() },
            { StringTable.GetString1012(), StringTable.GetString1013() },
            { StringTable.GetString1014(), StringTable.GetString1015() },
            { StringTable.GetString1016(), StringTable.GetString1017() },
            { StringTable.GetString1018(), StringTable.GetString1019() },
            { StringTable.GetString1020(), StringTable.GetString1021() },
            { StringTable.GetString1022(), StringTable.GetString1023() },
            { StringTable.GetString1024(), StringTable.GetString1025() },
            { StringTable.GetString1026(), StringTable.GetString1027() },
            { StringTable.GetString1028(), StringTable.GetString1029() },
            { StringTable.GetString1030(), StringTable.GetString1031() },
            { StringTable.GetString1032(), StringTable.GetString1033() },
            { StringTable.GetString1034(), StringTable.GetString1035() },
            { StringTable.GetString1036(), StringTable.GetString1037() },
            { StringTable.GetString1038(), StringTable.GetString1039() },
            { StringTable.GetString1040(), StringTable.GetString1041() },
            { StringTable.GetString1042(), StringTable.GetString1043() },
            { StringTable.GetString1044(), StringTable.GetString1045() },
            { StringTable.GetString1046(), StringTable.GetString1047() },
            { StringTable.GetString1048(), StringTable.GetString1049() },
            { StringTable.GetString1050(), StringTable.GetString1051() },
            { StringTable.GetString1052(), StringTable.GetString1053() },
            { StringTable.GetString1054(), StringTable.GetString1055() },
            { StringTable.GetString1056(), StringTable.GetString1057() },
            { StringTable.GetString1058(), StringTable.GetString1059() },
            { StringTable.GetString1060(), StringTable.GetString1061() },
            { StringTable.GetString1062(), StringTable.GetString1063() },
            { StringTable.GetString1064(), StringTable.GetString1065() },
            { StringTable.GetString1066(), StringTable.GetString1067() },
            { StringTable.GetString1068(), StringTable.GetString1069() },
            { StringTable.GetString1070(), StringTable.GetString1071() },
            { StringTable.GetString1072(), StringTable.GetString1073() },
            { StringTable.GetString1074(), StringTable.GetString1075() },
            { StringTable.GetString1076(), StringTable.GetString1077() },
            { StringTable.GetString1078(), StringTable.GetString1079() },
            { StringTable.GetString1080(), StringTable.GetString1081() },
            { StringTable.GetString1082(), StringTable.GetString1083() },
            { StringTable.GetString1084(), StringTable.GetString1085() },
            { StringTable.GetString1086(), StringTable.GetString1087() },
            { StringTable.GetString1088(), StringTable.GetString1089() },
            { StringTable.GetString1090(), StringTable.GetString1091() },
            { StringTable.GetString1092(), StringTable.GetString1093() },
            { StringTable.GetString1094(), StringTable.GetString1095() },
            { StringTable.GetString1096(), StringTable.GetString1097() },
            { StringTable.GetString1098(), StringTable.GetString1099() },
            { StringTable.GetString1100(), StringTable.GetString1101() },
            { StringTable.GetString1102(), StringTable.GetString1103() },
            { StringTable.GetString1104(), StringTable.GetString1105() },
            { StringTable.GetString1106(), StringTable.GetString1107() },
            { StringTable.GetString1108(), StringTable.GetString1109() },
            { StringTable.GetString1110(), StringTable.GetString1111() },
            { StringTable.GetString1112(), StringTable.GetString1113() },
            { StringTable.GetString1114(), StringTable.GetString1115() },
            { StringTable.GetString1116(), StringTable.GetString1117() },
            { StringTable.GetString1118(), StringTable.GetString1119() },
            { StringTable.GetString1120(), StringTable.GetString1121() },
            { StringTable.GetString1122(), StringTable.GetString1123() },
            { StringTable.GetString1124(), StringTable.GetString1125() },
            { StringTable.GetString1126(), StringTable.GetString1127() },
            { StringTable.GetString1128(), StringTable.GetString1129() },
            { StringTable.GetString1130(), StringTable.GetString1131() },
            { StringTable.GetString1132(), StringTable.GetString1133() },
            { StringTable.GetString1134(), StringTable.GetString1135() },
            { StringTable.GetString1136(), StringTable.GetString1137() },
            { StringTable.GetString1138(), StringTable.GetString1139() },
            { StringTable.GetString1140(), StringTable.GetString1141() },
            { StringTable.GetString1142(), StringTable.GetString1143() },
            { StringTable.GetString1144(), StringTable.GetString1145() },
            { StringTable.GetString1146(), StringTable.GetString1147() },
            { StringTable.GetString1148(), StringTable.GetString1149() },
            { StringTable.GetString1150(), StringTable.GetString1151() },
            { StringTable.GetString1152(), StringTable.GetString1153() },
            { StringTable.GetString1154(), StringTable.GetString1155() },
            { StringTable.GetString1156(), StringTable.GetString1157() },
            { StringTable.GetString1158(), StringTable.GetString1159() },
            { StringTable.GetString1160(), StringTable.GetString1161() },
            { StringTable.GetString1162(), StringTable.GetString1163() },
            { StringTable.GetString1164(), StringTable.GetString1165() },
            { StringTable.GetString1166(), StringTable.GetString1167() },
            { StringTable.GetString1168(), StringTable.GetString1169() },
            { StringTable.GetString1170(), StringTable.GetString1171() },
            { StringTable.GetString1172(), StringTable.GetString1173() },
            { StringTable.GetString1174(), StringTable.GetString1175() },
            { StringTable.GetString1176(), StringTable.GetString1177() },
            { StringTable.GetString1178(), StringTable.GetString1179() },
            { StringTable.GetString1180(), StringTable.GetString1181() },
            { StringTable.GetString1182(), StringTable.GetString1183() },
            { StringTable.GetString1184(), StringTable.GetString1185() },
            { StringTable.GetString1186(), StringTable.GetString1187() },
            { StringTable.GetString1188(), StringTable.GetString1189() },
            { StringTable.GetString1190(), StringTable.GetString1191() },
            { StringTable.GetString1192(), StringTable.GetString1193() },
            { StringTable.GetString1194(), StringTable.GetString1195() },
            { StringTable.GetString1196(), StringTable.GetString1197() },
            { StringTable.GetString1198(), StringTable.GetString1199() },
            { StringTable.GetString1200(), StringTable.GetString1201() },
            { StringTable.GetString1202(), StringTable.GetString1203() },
            { StringTable.GetString1204(), StringTable.GetString1205() },
            { StringTable.GetString1206(), StringTable.GetString1207() },
            { StringTable.GetString1208(), StringTable.GetString1209() },
            { StringTable.GetString1210(), StringTable.GetString1211() },
            { StringTable.GetString1212(), StringTable.GetString1213() },
            { StringTable.GetString1214(), StringTable.GetString1215() },
            { StringTable.GetString1216(), StringTable.GetString1217() },
            { StringTable.GetString1218(), StringTable.GetString1219() },
            { StringTable.GetString1220(), StringTable.GetString1221() },
            { StringTable.GetString1222(), StringTable.GetString1223() },
            { StringTable.GetString1224(), StringTable.GetString1225() },
            { StringTable.GetString1226(), StringTable.GetString1227() },
            { StringTable.GetString1228(), StringTable.GetString1229() },
            { StringTable.GetString1230(), StringTable.GetString1231() },
            { StringTable.GetString1232(), StringTable.GetString1233() },
            { StringTable.GetString1234(), StringTable.GetString1235() },
            { StringTable.GetString1236(), StringTable.GetString1237() },
            { StringTable.GetString1238(), StringTable.GetString1239() },
            { StringTable.GetString1240(), StringTable.GetString1241() },
            { StringTable.GetString1242(), StringTable.GetString1243() },
            { StringTable.GetString1244(), StringTable.GetString1245() },
            { StringTable.GetString1246(), StringTable.GetString1247() },
            { StringTable.GetString1248(), StringTable.GetString1249() },
            { StringTable.GetString1250(), StringTable.GetString1251() },
            { StringTable.GetString1252(), StringTable.GetString1253() },
            { StringTable.GetString1254(), StringTable.GetString1255() },
            { StringTable.GetString1256(), StringTable.GetString1257() },
            { StringTable.GetString1258(), StringTable.GetString1259() },
            { StringTable.GetString1260(), StringTable.GetString1261() },
            { StringTable.GetString1262(), StringTable.GetString1263() },
            { StringTable.GetString1264(), StringTable.GetString1265() },
            { StringTable.GetString1266(), StringTable.GetString1267() },
            { StringTable.GetString1268(), StringTable.GetString1269() },
            { StringTable.GetString1270(), StringTable.GetString1271() },
            { StringTable.GetString1272(), StringTable.GetString1273() },
            { StringTable.GetString1274(), StringTable.GetString1275() },
            { StringTable.GetString1276(), StringTable.GetString1277() },
            { StringTable.GetString1278(), StringTable.GetString1279() },
            { StringTable.GetString1280(), StringTable.GetString1281() },
            { StringTable.GetString1282(), StringTable.GetString1283() },
            { StringTable.GetString1284(), StringTable.GetString1285() },
            { StringTable.GetString1286(), StringTable.GetString1287() },
            { StringTable.GetString1288(), StringTable.GetString1289() },
            { StringTable.GetString1290(), StringTable.GetString1291() },
            { StringTable.GetString1292(), StringTable.GetString1293() },
            { StringTable.GetString1294(), StringTable.GetString1295() },
            { StringTable.GetString1296(), StringTable.GetString1297() },
            { StringTable.GetString1298(), StringTable.GetString1299() },
            { StringTable.GetString1300(), StringTable.GetString1301() },
            { StringTable.GetString1302(), StringTable.GetString1303() },
            { StringTable.GetString1304(), StringTable.GetString1305() },
            { StringTable.GetString1306(), StringTable.GetString1307() },
            { StringTable.GetString1308(), StringTable.GetString1309() },
            { StringTable.GetString1310(), StringTable.GetString1311() },
            { StringTable.GetString1312(), StringTable.GetString1313() },
            { StringTable.GetString1314(), StringTable.GetString1315() },
            { StringTable.GetString1316(), StringTable.GetString1317() },
            { StringTable.GetString1318(), StringTable.GetString1319() },
            { StringTable.GetString1320(), StringTable.GetString1321() },
            { StringTable.GetString1322(), StringTable.GetString1323() },
            { StringTable.GetString1324(), StringTable.GetString1325() },
            { StringTable.GetString1326(), StringTable.GetString1327() },
            { StringTable.GetString1328(), StringTable.GetString1329() },
            { StringTable.GetString1330(), StringTable.GetString1331() },
            { StringTable.GetString1332(), StringTable.GetString1333() },
            { StringTable.GetString1334(), StringTable.GetString1335() },
            { StringTable.GetString1336(), StringTable.GetString1337() },
            { StringTable.GetString1338(), StringTable.GetString1339() },
            { StringTable.GetString1340(), StringTable.GetString1341() },
            { StringTable.GetString1342(), StringTable.GetString1343() },
            { StringTable.GetString1344(), StringTable.GetString1345() },
            { StringTable.GetString1346(), StringTable.GetString1347() },
            { StringTable.GetString1348(), StringTable.GetString1349() },
            { StringTable.GetString1350(), StringTable.GetString1351() },
            { StringTable.GetString1352(), StringTable.GetString1353() },
            { StringTable.GetString1354(), StringTable.GetString1355() },
            { StringTable.GetString1356(), StringTable.GetString1357() },
            { StringTable.GetString1358(), StringTable.GetString1359() },
            { StringTable.GetString1360(), StringTable.GetString1361() },
            { StringTable.GetString1362(), StringTable.GetString1363() },
            { StringTable.GetString1364(), StringTable.GetString1365() },
            { StringTable.GetString1366(), StringTable.GetString1367() },
            { StringTable.GetString1368(), StringTable.GetString1369() },
            { StringTable.GetString1370(), StringTable.GetString1371() },
            { StringTable.GetString1372(), StringTable.GetString1373() },
            { StringTable.GetString1374(), StringTable.GetString1375() },
            { StringTable.GetString1376(), StringTable.GetString1377() },
            { StringTable.GetString1378(), StringTable.GetString1379() },
            { StringTable.GetString1380(), StringTable.GetString1381() },
            { StringTable.GetString1382(), StringTable.GetString1383() },
            { StringTable.GetString1384(), StringTable.GetString1385() },
            { StringTable.GetString1386(), StringTable.GetString1387() },
            { StringTable.GetString1388(), StringTable.GetString1389() },
            { StringTable.GetString1390(), StringTable.GetString1391() },
            { StringTable.GetString1392(), StringTable.GetString1393() },
            { StringTable.GetString1394(), StringTable.GetString1395() },
            { StringTable.GetString1396(), StringTable.GetString1397() },
            { StringTable.GetString1398(), StringTable.GetString1399() },
            { StringTable.GetString1400(), StringTable.GetString1401() },
            { StringTable.GetString1402(), StringTable.GetString1403() },
            { StringTable.GetString1404(), StringTable.GetString1405() },
            { StringTable.GetString1406(), StringTable.GetString1407() },
            { StringTable.GetString1408(), StringTable.GetString1409() },
            { StringTable.GetString1410(), StringTable.GetString1411() },
            { StringTable.GetString1412(), StringTable.GetString1413() },
            { StringTable.GetString1414(), StringTable.GetString1415() },
            { StringTable.GetString1416(), StringTable.GetString1417() },
            { StringTable.GetString1418(), StringTable.GetString1419() },
            { StringTable.GetString1420(), StringTable.GetString1421() },
            { StringTable.GetString1422(), StringTable.GetString1423() },
            { StringTable.GetString1424(), StringTable.GetString1425() },
            { StringTable.GetString1426(), StringTable.GetString1427() },
            { StringTable.GetString1428(), StringTable.GetString1429() },
            { StringTable.GetString1430(), StringTable.GetString1431() },
            { StringTable.GetString1432(), StringTable.GetString1433() },
            { StringTable.GetString1434(), StringTable.GetString1435() },
            { StringTable.GetString1436(), StringTable.GetString1437() },
            { StringTable.GetString1438(), StringTable.GetString1439() },
            { StringTable.GetString1440(), StringTable.GetString1441() },
            { StringTable.GetString1442(), StringTable.GetString1443() },
            { StringTable.GetString1444(), StringTable.GetString1445() },
            { StringTable.GetString1446(), StringTable.GetString1447() },
            { StringTable.GetString1448(), StringTable.GetString1449() },
            { StringTable.GetString1450(), StringTable.GetString1451() },
            { StringTable.GetString1452(), StringTable.GetString1453() },
            { StringTable.GetString1454(), StringTable.GetString1455() },
            { StringTable.GetString1456(), StringTable.GetString1457() },
            { StringTable.GetString1458(), StringTable.GetString1459() },
            { StringTable.GetString1460(), StringTable.GetString1461() },
            { StringTable.GetString1462(), StringTable.GetString1463() },
            { StringTable.GetString1464(), StringTable.GetString1465() },
            { StringTable.GetString1466(), StringTable.GetString1467() },
            { StringTable.GetString1468(), StringTable.GetString1469() },
            { StringTable.GetString1470(), StringTable.GetString1471() },
            { StringTable.GetString1472(), StringTable.GetString1473() },
            { StringTable.GetString1474(), StringTable.GetString1475() },
            { StringTable.GetString1476(), StringTable.GetString1477() },
            { StringTable.GetString1478(), StringTable.GetString1479() },
            { StringTable.GetString1480(), StringTable.GetString1481() },
            { StringTable.GetString1482(), StringTable.GetString1483() },
            { StringTable.GetString1484(), StringTable.GetString1485() },
            { StringTable.GetString1486(), StringTable.GetString1487() },
            { StringTable.GetString1488(), StringTable.GetString1489() },
            { StringTable.GetString1490(), StringTable.GetString1491() },
            { StringTable.GetString1492(), StringTable.GetString1493() },
            { StringTable.GetString1494(), StringTable.GetString1495() },
            { StringTable.GetString1496(), StringTable.GetString1497() },
            { StringTable.GetString1498(), StringTable.GetString1499() },
            { StringTable.GetString1500(), StringTable.GetString1501() },
            { StringTable.GetString1502(), StringTable.GetString1503() },
            { StringTable.GetString1504(), StringTable.GetString1505() },
            { StringTable.GetString1506(), StringTable.GetString1507() },
            { StringTable.GetString1508(), StringTable.GetString1509() },
            { StringTable.GetString1510(), StringTable.GetString1511() },
            { StringTable.GetString1512(), StringTable.GetString1513() },
            { StringTable.GetString1514(), StringTable.GetString1515() },
            { StringTable.GetString1516(), StringTable.GetString1517() },
            { StringTable.GetString1518(), StringTable.GetString1519() },
            { StringTable.GetString1520(), StringTable.GetString1521() },
            { StringTable.GetString1522(), StringTable.GetString1523() },
            { StringTable.GetString1524(), StringTable.GetString1525() },
            { StringTable.GetString1526(), StringTable.GetString1527() },
            { StringTable.GetString1528(), StringTable.GetString1529() },
            { StringTable.GetString1530(), StringTable.GetString1531() },
            { StringTable.GetString1532(), StringTable.GetString1533() },
        };
        /// <summary>
        /// These public fields are read from StringTable, or set from literals, when the type is
        /// initialized, and they stay static and writable, so an assignment to one affects every
        /// later reader. The ones this class uses itself (KEY_FORMAT, ERROR_HEADER and
        /// OTHER_HEADER) are not finished text. They are keys passed to GetMessage, which looks up
        /// the wording in KEY_STRINGS.
        /// </summary>
        public static string NO_LICENSES_AVAILABLE = StringTable.GetString1534();
        public static string INVALID_YEAR = StringTable.GetString1535();
        public static string MISSING_KEY_FILE = StringTable.GetString1536();
        public static string WIBUKEY_SERVER = StringTable.GetString1537();
        public static string ENTRY_NOT_FOUND = StringTable.GetString1538();
        public static string SERVER_REGISTERED = StringTable.GetString1539();
        public static string SERVER_CHANGED = StringTable.GetString1540();
        public static string CONNECTION_ERROR = StringTable.GetString1541();
        public static string CONNECTION_ERROR_UNLINK = StringTable.GetString1542();
        public static string KEYSERVER_RUNNING = StringTable.GetString1543();
        public static string KEY_RUNNING = StringTable.GetString1544();
        public static string TERMINAL_SERVER = StringTable.GetString1545();
        public static string BASIC_MODULES = StringTable.GetString1546();
        public static string CONNECTION_KEYSERVER = StringTable.GetString1547();
        public static string KEY_NOT_AVAILABLE = StringTable.GetString1548();
        public static string LOCAL_KEY = StringTable.GetString1549();
        public static string KEY_TYPE = StringTable.GetString1550();
        public static string INVALID_ASSEMBLY = StringTable.GetString1551();
        public static string MISSING_CONFIG_FILE = StringTable.GetString1552();
        public static string INVALID_PORT = StringTable.GetString1553();
        public static string KEYSERVER_SERVICE = StringTable.GetString1554();
        public static string KEYSERVER_CONNECT = StringTable.GetString1555();
        public static string KEYSERVER_LOG = StringTable.GetString1556();
        public static string SESSION = StringTable.GetString1557();
        public static string WINDOWS_USER = StringTable.GetString1558();
        public static string TOTAL_LICENSES = StringTable.GetString1559();
        public static string REMAINING_LICENSES = StringTable.GetString1560();
        public static string KEYSERVER_NOTSTART = StringTable.GetString1561();
        /// <summary>
        /// Key that gets special handling. GetMessage and GetExtendedMessage compare against it
        /// with ordinal Equals and, on a match, build a machine ID instead of translating.
        /// BuildMachineID appends a digit from 1 to 7 to it, so KEY_STRINGS needs those seven
        /// derived keys for each language; a missing one gives an empty prefix.
        /// </summary>
        public static string KEY_FORMAT = StringTable.GetString1562();
        public static string SERVER_NAME = StringTable.GetString1563();
        public static string SERVER_PORT = StringTable.GetString1564();
        /// <summary>
        /// Unlike most fields here, this value and STOP_SERVICE are plain literals rather than
        /// StringTable lookups, so they do not vary with culture.
        /// </summary>
        public static string START_SERVICE = "start";
        public static string STOP_SERVICE = "stop";
        public static string KEY_BLOCKED = StringTable.GetString1567();
        public static string KEYACCESS = StringTable.GetString1568();
        public static string PROTECTION_AVAILABLE = StringTable.GetString1569();
        /// <summary>
        /// GetExtendedMessage translates this heading and puts it above any message other than
        /// KEY_FORMAT, followed by a blank line.
        /// </summary>
        public static string ERROR_HEADER = StringTable.GetString1570();
        /// <summary>
        /// Heading that GetExtendedMessage puts above a machine ID in place of ERROR_HEADER.
        /// </summary>
        public static string OTHER_HEADER = StringTable.GetString1571();
        public static string MACHINE_CODE_FORMAT = StringTable.GetString1572();
        public static string WMI_NOT_ACCESSIBLE = StringTable.GetString1573();
        public static string VIRTUAL_MACHINE = StringTable.GetString1574();
        public static string NON_EMBEDDED = StringTable.GetString1575();
        public static string FORBIDDEN_EXTERNAL_CONNECTION = StringTable.GetString1576();
        public static string BACKUP_REMINDER = StringTable.GetString1577();
        public static string BACKUP_MODE = StringTable.GetString1578();
        /// <summary>
        /// Literal subject text, not read from StringTable, so it stays the same under every UI
        /// culture; the mail body next to it is still read from StringTable.
        /// </summary>
        public static string BACKUP_MODE_MAIL_SUBJECT = "CodeKey keyserver DOWN due to storage mode";
        public static string BACKUP_MODE_MAIL = StringTable.GetString1580();
        public static string RESTORE_NORMAL_MODE = StringTable.GetString1581();
        /// <summary>
        /// Literal subject like BACKUP_MODE_MAIL_SUBJECT, fixed regardless of culture, while
        /// CODEKEY_KEYSERVER_FAILED_MAIL below comes from StringTable.
        /// </summary>
        public static string CODEKEY_KEYSERVER_FAILED_MAIL_SUBJECT = "CodeKey keyserver DOWN due to missing numeric Host";
        public static string CODEKEY_KEYSERVER_FAILED_MAIL = StringTable.GetString1583();
        #endregion

        /// <summary>
        /// Resolves a key in up to three exact, case-sensitive lookups of key + SEPARATOR + suffix.
        /// The suffix is first the current UI culture name (or KEY_CHINESE_CODE when that name
        /// starts with KEY_CHINESE), then the parent culture's name, then defaultLanguage. For a UI
        /// culture of de-AT that does not match KEY_CHINESE, it tries de-AT, de and EN in that
        /// order and returns the first value found. When nothing matches it returns string.Empty
        /// rather than the key or null, so callers cannot tell a missing entry from an empty
        /// translation.
        /// </summary>
        private static string  GetLocalizedMessage(string key)
        {
            // The culture is read on every call, with nothing cached, so a thread that changes
            // CurrentUICulture gets the new language on its very next lookup.
            string language = System.Globalization.CultureInfo.CurrentUICulture.Name;
            // Both ToUpper and StartsWith follow the current culture's casing and comparison rules
            // here, not ordinal rules.
            if (language.ToUpper().StartsWith(KEY_CHINESE))
            {
                language = KEY_CHINESE_CODE;
            }

            // First attempt: an exact match on the full culture name, or on KEY_CHINESE_CODE after
            // the substitution above. ContainsKey and the indexer each perform a lookup, so a hit
            // costs two lookups.
            if (KEY_STRINGS.ContainsKey(key + SEPARATOR + language))
            {
                return KEY_STRINGS[key + SEPARATOR + language];
            }
            // Second attempt, using the parent's real name and not KEY_CHINESE_CODE. For a
            // specific culture such as de-AT the parent is de. For a neutral culture such as de
            // the parent is the invariant culture, whose Name is empty, so the key tried is key +
            // SEPARATOR with nothing after it.
            if (System.Globalization.CultureInfo.CurrentUICulture.Parent != null &&
                KEY_STRINGS.ContainsKey(key + SEPARATOR + System.Globalization.CultureInfo.CurrentUICulture.Parent.Name ))
            {
                return KEY_STRINGS[key + SEPARATOR + System.Globalization.CultureInfo.CurrentUICulture.Parent.Name];
            }
            // Final fallback to defaultLanguage, used after both culture-based keys have missed.
            if (KEY_STRINGS.ContainsKey(key + SEPARATOR + defaultLanguage))
            {
                return KEY_STRINGS[key + SEPARATOR + defaultLanguage];
            }
            // Result for an unknown key. BuildMachineID and GetExtendedMessage join it into their
            // output without checking, which gives text with a missing part rather than an
            // exception.
            return string.Empty;
        }        

        /// <summary>
        /// Builds the text returned for KEY_FORMAT. It picks one of seven derived keys from today's
        /// week and weekday, translates it, and appends INDENT and a random number from
        /// -(Int32.MaxValue - 1) to 0. The random part makes repeated calls differ, and the date
        /// part changes which key is chosen from day to day. It calls GetMessage with KEY_FORMAT
        /// plus a non-empty digit string, which can never equal KEY_FORMAT itself, so that call
        /// goes to GetLocalizedMessage and does not come back here.
        /// </summary>
        private static string BuildMachineID()
        {            

            // The calendar, the week rule and the first day of the week all come from the current
            // culture, so the same date can give a different weekNumber, and thus a different
            // derived key, under another culture.
            System.Globalization.DateTimeFormatInfo cultureInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            System.Globalization.Calendar calendar = cultureInfo.Calendar;

            // Calculate Sunday based week 1 day of the week number: 0 - 6
            int weekNumber = calendar.GetWeekOfYear(System.DateTime.Today, cultureInfo.CalendarWeekRule, cultureInfo.FirstDayOfWeek);
            // GetDayOfWeek returns a DayOfWeek from Sunday = 0 to Saturday = 6. Formatting it with
            // "d" gives that number as text, which Convert.ToInt16 parses back, so todayNumber
            // ends up between 0 and 6.
            int todayNumber = Convert.ToInt16(calendar.GetDayOfWeek(System.DateTime.Today).ToString("d"));

            // c lies between 1 and 7. For example, week 23 gives 23 % 7 = 2, so c = 3.
            int c = (weekNumber % 7) + 1;

            // w shifts c by weekday: Sunday 0, Monday +1, Tuesday -1, Wednesday +2, Thursday -2,
            // Friday +3, Saturday -3.
            int w;
            if ((todayNumber % 2) == 0)
            {
                // Even weekday numbers 0, 2, 4 and 6 become 0, -1, -2 and -3 through integer
                // division by 2 and negation.
                w = ((todayNumber / 2) * -1);
            }
            else
            {
                // Odd weekday numbers 1, 3 and 5 become 1, 2 and 3, because adding 1 before
                // halving rounds up.
                w = ((todayNumber + 1) / 2);            
            }

            // Adding check to be able to 
            // return the correct value when we
            // need to decrease the number
            int result = c + w;
            // c + w ranges from 1 - 3 = -2 to 7 + 3 = 10, so a single subtraction or addition of 7
            // always brings it into 1 to 7. Examples: c = 3 on Wednesday gives 5, left unchanged;
            // c = 7 on Friday gives 10, reduced to 3; c = 3 on Saturday gives 0, raised to 7.
            if (result > 7)
            {
                result = result - 7;
            }
            if (result <= 0)
            {
                result = result + 7;
            }
            if (todayNumber == 7)
            {
                result = c;
            }

            // Next(Int32.MaxValue) returns 0 up to Int32.MaxValue - 1, so negating it cannot
            // overflow. The result is 0 or negative, and 0 is written without a minus sign.
            System.Random rnd = new Random();
            // The number is formatted with the current culture, which supplies the negative sign.
            // If the derived key is missing from KEY_STRINGS, the prefix is empty and the result
            // starts with INDENT.
            return CommonStrings.GetMessage(KEY_FORMAT + result.ToString()) + INDENT + (rnd.Next(Int32.MaxValue) * -1).ToString();
        }

        #region Utilities

        /// <summary>
        /// Writes a boolean as "Y" or "N"; ToBool reads either back as the original value.
        /// </summary>
        public static string FromBool(bool value)
        {
            if (value)
            {
                return "Y";
            }
            else
            {
                return "N";
            }
        }


        /// <summary>
        /// Returns false only for null, the empty string, exactly "N", or "false" in any letter
        /// case. Anything else, including "n", "0", "no" or a space, counts as true.
        /// ToBool(FromBool(x)) therefore always equals x, but flags written in other forms may not
        /// read back as intended.
        /// </summary>
        public static bool ToBool(string value)
        {
            return (!String.IsNullOrEmpty(value) && (value != "N") && !String.Equals(value, "false", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Dispatches every lookup in this class. KEY_FORMAT, matched with ordinal, case-sensitive
        /// Equals, yields a newly built machine ID. Any other key is translated by
        /// GetLocalizedMessage and yields an empty string when unknown. A null message throws
        /// NullReferenceException at the Equals call. Because the KEY_FORMAT result includes a
        /// random part, it differs on each call, unlike a translation.
        /// </summary>
        public static string GetMessage(string message)
        {
            if (message.Equals(KEY_FORMAT))
            {
                return BuildMachineID();
            }
            return GetLocalizedMessage(message);
        }

        /// <summary>
        /// Puts a translated heading and a blank line above a message: OTHER_HEADER above a new
        /// machine ID for KEY_FORMAT, or ERROR_HEADER above the translated text for any other key.
        /// The layout is heading, two Environment.NewLine sequences, then the body. If the heading
        /// has no entry, the text begins with the two line breaks. As in GetMessage, null input
        /// throws at Equals.
        /// </summary>
        public static string GetExtendedMessage(string message)
        {
            if (message.Equals(KEY_FORMAT))
            {
                // BuildMachineID is called directly rather than through GetMessage. The result is
                // equivalent, since GetMessage would send KEY_FORMAT there too.
                return CommonStrings.GetMessage(OTHER_HEADER) + Environment.NewLine + Environment.NewLine + BuildMachineID();
            }
            else
            {
                // The body is translated through GetMessage, so a key with no entry leaves only
                // the heading and the two line breaks.
                return CommonStrings.GetMessage(ERROR_HEADER) + Environment.NewLine + Environment.NewLine + CommonStrings.GetMessage(message);
            }
        }
       
        /// <summary>
        /// Joins the numbers in the collection's enumeration order, separated by COMMA, with no
        /// spaces and with invariant-culture digits. For example, {3, 10, -1} gives "3,10,-1" when
        /// COMMA is a comma. Null and empty collections both give an empty string, and
        /// ToIntegerArray turns that empty string into null, so an empty list reads back as null
        /// rather than as an empty array.
        /// </summary>
        public static string FromList(ICollection<int> list)
        {
            if (list == null || list.Count == 0)
            {
                return String.Empty;
            }

            StringBuilder builder = new StringBuilder();
            foreach (int value in list)
            {
                // The separator goes before every number except the first, detected by the builder
                // already holding text. Each number, even 0, appends at least one character, so
                // this check is enough.
                if (builder.Length > 0)
                {
                    builder.Append(COMMA);
                }
                // Invariant formatting keeps the digits and minus sign independent of the current
                // culture, matching the invariant parse in ToIntegerArray.
                builder.Append(value.ToString(CultureInfo.InvariantCulture));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Parses comma-separated integers into an array with one element per piece, in input
        /// order. Null or empty input returns null, not an empty array, so callers must check for
        /// null. Each piece goes through Int32.Parse under the invariant culture, which accepts
        /// surrounding whitespace and a leading sign, so "1, -2 ,3" gives {1, -2, 3}. An empty
        /// piece, as in "1,,2" or a trailing comma, throws FormatException, and a value outside the
        /// Int32 range throws OverflowException; either way no partial array is returned.
        /// </summary>
        public static int[] ToIntegerArray(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            // Splits on a literal comma rather than on COMMA. The array size is fixed from the
            // piece count before any parsing.
            string[] items = text.Split(',');
            int[] arreglo = new int[items.Length];
            int counter = 0;

            foreach (string item in items)
            {
                // SetValue stores the boxed int at position counter, the same effect as
                // arreglo[counter] = value. counter advances once per piece, so positions follow
                // the input order.
                arreglo.SetValue(Int32.Parse(item, CultureInfo.InvariantCulture), counter);
                counter++;
            }

            return arreglo;
        }

        /// <summary>
        /// Decodes the five named XML entities in place through the ref parameter; for example, "a
        /// &amp;lt; b &amp;amp;&amp;amp; c" becomes "a &lt; b &amp;&amp; c". Numeric references
        /// such as "&amp;#60;" and any other named entity are left unchanged. Each Replace is an
        /// ordinal, case-sensitive match, so "&amp;LT;" is not decoded. A null argument throws
        /// NullReferenceException on the first Replace.
        /// </summary>
        public static void TranslateSpecialCharacters(ref string text)
        {
            // Translate some special entities
            text = text.Replace("&amp;", "&");
            // "&amp;" is replaced before the others. An input such as "&amp;lt;" therefore first
            // becomes "&lt;" and then "<", so it is decoded twice.
            text = text.Replace("&lt;", "<");
            // Each replacement runs on the output of the previous one, so the order of these calls
            // decides how text that was already entity-encoded more than once comes out.
            text = text.Replace("&gt;", ">");
            text = text.Replace("&apos;", "'");
            // ConvertFromUtf32(34) yields a one-character string holding the double quotation
            // mark, the character that the &quot; entity names.
            text = text.Replace("&quot;", char.ConvertFromUtf32(34));
        }

        #endregion
    }
}
