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
        /// This is the language code used when neither the UI culture nor its parent has an entry.
        /// It is matched against the same key suffixes as the other languages.
        /// </summary>
        private static string defaultLanguage = "EN";
        /// <summary>
        /// Prefix compared against the uppercased UI culture name. All matching cultures are
        /// redirected to KEY_CHINESE_CODE.
        /// </summary>
        private static readonly string KEY_CHINESE = StringTable.Literal152();
        private static readonly string KEY_CHINESE_CODE = StringTable.Literal153();
        /// <summary>
        /// Joins a message key and a language code to form a KEY_STRINGS key. Changing it requires
        /// changing every key in the table.
        /// </summary>
        private static readonly string SEPARATOR = StringTable.Literal154();
        private static readonly string INDENT = StringTable.Literal156();
        private static readonly string COMMA = StringTable.Literal159();
        /// <summary>
        /// Keys are built as message key + SEPARATOR + language code, which is the same form
        /// GetLocalizedMessage looks up. Keys must be unique, because a duplicate makes the
        /// collection initializer throw while the type initializes, and then every member of
        /// CommonStrings becomes unusable. Values may repeat, and several entries share the same
        /// text.
        /// </summary>
        private static Dictionary<string, string> KEY_STRINGS = new Dictionary<string, string>
        {
            { StringTable.Literal170(), StringTable.Literal171() },
            { StringTable.Literal172(), StringTable.Literal173() },
            { StringTable.Literal174(), StringTable.Literal175() },
            { StringTable.Literal176(), StringTable.Literal177() },
            { StringTable.Literal178(), StringTable.Literal179() },
            { StringTable.Literal180(), StringTable.Literal181() },
            { StringTable.Literal182(), StringTable.Literal183() },
            { StringTable.Literal184(), StringTable.Literal185() },
            { StringTable.Literal186(), StringTable.Literal187() },
            { StringTable.Literal188(), StringTable.Literal189() },
            { StringTable.Literal190(), StringTable.Literal191() },
            { StringTable.Literal192(), StringTable.Literal193() },
            { StringTable.Literal194(), StringTable.Literal195() },
            { StringTable.Literal196(), StringTable.Literal197() },
            { StringTable.Literal198(), StringTable.Literal199() },
            { StringTable.Literal200(), StringTable.Literal201() },
            { StringTable.Literal202(), StringTable.Literal203() },
            { StringTable.Literal204(), StringTable.Literal205() },
            { StringTable.Literal206(), StringTable.Literal207() },
            { StringTable.Literal208(), StringTable.Literal209() },
            { StringTable.Literal210(), StringTable.Literal211() },
            { StringTable.Literal212(), StringTable.Literal213() },
            { StringTable.Literal214(), StringTable.Literal215() },
            { StringTable.Literal216(), StringTable.Literal217() },
            { StringTable.Literal218(), StringTable.Literal219() },
            { StringTable.Literal220(), StringTable.Literal221() },
            { StringTable.Literal222(), StringTable.Literal223() },
            { StringTable.Literal224(), StringTable.Literal225() },
            { StringTable.Literal226(), StringTable.Literal227() },
            { StringTable.Literal228(), StringTable.Literal229() },
            { StringTable.Literal230(), StringTable.Literal231() },
            { StringTable.Literal232(), StringTable.Literal233() },
            { StringTable.Literal234(), StringTable.Literal235() },
            { StringTable.Literal236(), StringTable.Literal237() },
            { StringTable.Literal238(), StringTable.Literal239() },
            { StringTable.Literal240(), StringTable.Literal241() },
            { StringTable.Literal242(), StringTable.Literal243() },
            { StringTable.Literal244(), StringTable.Literal245() },
            { StringTable.Literal246(), StringTable.Literal247() },
            { StringTable.Literal248(), StringTable.Literal249() },
            { StringTable.Literal250(), StringTable.Literal251() },
            { StringTable.Literal252(), StringTable.Literal253() },
            { StringTable.Literal254(), StringTable.Literal255() },
            { StringTable.Literal256(), StringTable.Literal257() },
            { StringTable.Literal258(), StringTable.Literal259() },
            { StringTable.Literal260(), StringTable.Literal261() },
            { StringTable.Literal262(), StringTable.Literal263() },
            { StringTable.Literal264(), StringTable.Literal265() },
            { StringTable.Literal266(), StringTable.Literal267() },
            { StringTable.Literal268(), StringTable.Literal269() },
            { StringTable.Literal270(), StringTable.Literal271() },
            { StringTable.Literal272(), StringTable.Literal273() },
            { StringTable.Literal274(), StringTable.Literal275() },
            { StringTable.Literal276(), StringTable.Literal277() },
            { StringTable.Literal278(), StringTable.Literal279() },
            { StringTable.Literal280(), StringTable.Literal281() },
            { StringTable.Literal282(), StringTable.Literal283() },
            { StringTable.Literal284(), StringTable.Literal285() },
            { StringTable.Literal286(), StringTable.Literal287() },
            { StringTable.Literal288(), StringTable.Literal289() },
            { StringTable.Literal290(), StringTable.Literal291() },
            { StringTable.Literal292(), StringTable.Literal293() },
            { StringTable.Literal294(), StringTable.Literal295() },
            { StringTable.Literal296(), StringTable.Literal297() },
            { StringTable.Literal298(), StringTable.Literal299() },
            { StringTable.Literal300(), StringTable.Literal301() },
            { StringTable.Literal302(), StringTable.Literal303() },
            { StringTable.Literal304(), StringTable.Literal305() },
            { StringTable.Literal306(), StringTable.Literal307() },
            { StringTable.Literal308(), StringTable.Literal309() },
            { StringTable.Literal310(), StringTable.Literal311() },
            { StringTable.Literal312(), StringTable.Literal313() },
            { StringTable.Literal314(), StringTable.Literal315() },
            { StringTable.Literal316(), StringTable.Literal317() },
            { StringTable.Literal318(), StringTable.Literal319() },
            { StringTable.Literal320(), StringTable.Literal321() },
            { StringTable.Literal322(), StringTable.Literal323() },
            { StringTable.Literal324(), StringTable.Literal325() },
            { StringTable.Literal326(), StringTable.Literal327() },
            { StringTable.Literal328(), StringTable.Literal329() },
            { StringTable.Literal330(), StringTable.Literal331() },
            { StringTable.Literal332(), StringTable.Literal333() },
            { StringTable.Literal334(), StringTable.Literal335() },
            { StringTable.Literal336(), StringTable.Literal337() },
            { StringTable.Literal338(), StringTable.Literal339() },
            { StringTable.Literal340(), StringTable.Literal341() },
            { StringTable.Literal342(), StringTable.Literal343() },
            { StringTable.Literal344(), StringTable.Literal345() },
            { StringTable.Literal346(), StringTable.Literal347() },
            { StringTable.Literal348(), StringTable.Literal349() },
            { StringTable.Literal350(), StringTable.Literal351() },
            { StringTable.Literal352(), StringTable.Literal353() },
            { StringTable.Literal354(), StringTable.Literal355() },
            { StringTable.Literal356(), StringTable.Literal357() },
            { StringTable.Literal358(), StringTable.Literal359() },
            { StringTable.Literal360(), StringTable.Literal361() },
            { StringTable.Literal362(), StringTable.Literal363() },
            { StringTable.Literal364(), StringTable.Literal365() },
            { StringTable.Literal366(), StringTable.Literal367() },
            { StringTable.Literal368(), StringTable.Literal369() },
            { StringTable.Literal370(), StringTable.Literal371() },
            { StringTable.Literal372(), StringTable.Literal373() },
            { StringTable.Literal374(), StringTable.Literal375() },
            { StringTable.Literal376(), StringTable.Literal377() },
            { StringTable.Literal378(), StringTable.Literal379() },
            { StringTable.Literal380(), StringTable.Literal381() },
            { StringTable.Literal382(), StringTable.Literal383() },
            { StringTable.Literal384(), StringTable.Literal385() },
            { StringTable.Literal386(), StringTable.Literal387() },
            { StringTable.Literal388(), StringTable.Literal389() },
            { StringTable.Literal390(), StringTable.Literal391() },
            { StringTable.Literal392(), StringTable.Literal393() },
            { StringTable.Literal394(), StringTable.Literal395() },
            { StringTable.Literal396(), StringTable.Literal397() },
            { StringTable.Literal398(), StringTable.Literal399() },
            { StringTable.Literal400(), StringTable.Literal401() },
            { StringTable.Literal402(), StringTable.Literal403() },
            { StringTable.Literal404(), StringTable.Literal405() },
            { StringTable.Literal406(), StringTable.Literal407() },
            { StringTable.Literal408(), StringTable.Literal409() },
            { StringTable.Literal410(), StringTable.Literal411() },
            { StringTable.Literal412(), StringTable.Literal413() },
            { StringTable.Literal414(), StringTable.Literal415() },
            { StringTable.Literal416(), StringTable.Literal417() },
            { StringTable.Literal418(), StringTable.Literal419() },
            { StringTable.Literal420(), StringTable.Literal421() },
            { StringTable.Literal422(), StringTable.Literal423() },
            { StringTable.Literal424(), StringTable.Literal425() },
            { StringTable.Literal426(), StringTable.Literal427() },
            { StringTable.Literal428(), StringTable.Literal429() },
            { StringTable.Literal430(), StringTable.Literal431() },
            { StringTable.Literal432(), StringTable.Literal433() },
            { StringTable.Literal434(), StringTable.Literal435() },
            { StringTable.Literal436(), StringTable.Literal437() },
            { StringTable.Literal438(), StringTable.Literal439() },
            { StringTable.Literal440(), StringTable.Literal441() },
            { StringTable.Literal442(), StringTable.Literal443() },
            { StringTable.Literal444(), StringTable.Literal445() },
            { StringTable.Literal446(), StringTable.Literal447() },
            { StringTable.Literal448(), StringTable.Literal449() },
            { StringTable.Literal450(), StringTable.Literal451() },
            { StringTable.Literal452(), StringTable.Literal453() },
            { StringTable.Literal454(), StringTable.Literal455() },
            { StringTable.Literal456(), StringTable.Literal457() },
            { StringTable.Literal458(), StringTable.Literal459() },
            { StringTable.Literal460(), StringTable.Literal461() },
            { StringTable.Literal462(), StringTable.Literal463() },
            { StringTable.Literal464(), StringTable.Literal465() },
            { StringTable.Literal466(), StringTable.Literal467() },
            { StringTable.Literal468(), StringTable.Literal469() },
            { StringTable.Literal470(), StringTable.Literal471() },
            { StringTable.Literal472(), StringTable.Literal473() },
            { StringTable.Literal474(), StringTable.Literal475() },
            { StringTable.Literal476(), StringTable.Literal477() },
            { StringTable.Literal478(), StringTable.Literal479() },
            { StringTable.Literal480(), StringTable.Literal481() },
            { StringTable.Literal482(), StringTable.Literal483() },
            { StringTable.Literal484(), StringTable.Literal485() },
            { StringTable.Literal486(), StringTable.Literal487() },
            { StringTable.Literal488(), StringTable.Literal489() },
            { StringTable.Literal490(), StringTable.Literal491() },
            { StringTable.Literal492(), StringTable.Literal493() },
            { StringTable.Literal494(), StringTable.Literal495() },
            { StringTable.Literal496(), StringTable.Literal497() },
            { StringTable.Literal498(), StringTable.Literal499() },
            { StringTable.Literal500(), StringTable.Literal501() },
            { StringTable.Literal502(), StringTable.Literal503() },
            { StringTable.Literal504(), StringTable.Literal505() },
            { StringTable.Literal506(), StringTable.Literal507() },
            { StringTable.Literal508(), StringTable.Literal509() },
            { StringTable.Literal510(), StringTable.Literal511() },
            { StringTable.Literal512(), StringTable.Literal513() },
            { StringTable.Literal514(), StringTable.Literal515() },
            { StringTable.Literal516(), StringTable.Literal517() },
            { StringTable.Literal518(), StringTable.Literal519() },
            { StringTable.Literal520(), StringTable.Literal521() },
            { StringTable.Literal522(), StringTable.Literal523() },
            { StringTable.Literal524(), StringTable.Literal525() },
            { StringTable.Literal526(), StringTable.Literal527() },
            { StringTable.Literal528(), StringTable.Literal529() },
            { StringTable.Literal530(), StringTable.Literal531() },
            { StringTable.Literal532(), StringTable.Literal533() },
            { StringTable.Literal534(), StringTable.Literal535() },
            { StringTable.Literal536(), StringTable.Literal537() },
            { StringTable.Literal538(), StringTable.Literal539() },
            { StringTable.Literal540(), StringTable.Literal541() },
            { StringTable.Literal542(), StringTable.Literal543() },
            { StringTable.Literal544(), StringTable.Literal545() },
            { StringTable.Literal546(), StringTable.Literal547() },
            { StringTable.Literal548(), StringTable.Literal549() },
            { StringTable.Literal550(), StringTable.Literal551() },
            { StringTable.Literal552(), StringTable.Literal553() },
            { StringTable.Literal554(), StringTable.Literal555() },
            { StringTable.Literal556(), StringTable.Literal557() },
            { StringTable.Literal558(), StringTable.Literal559() },
            { StringTable.Literal560(), StringTable.Literal561() },
            { StringTable.Literal562(), StringTable.Literal563() },
            { StringTable.Literal564(), StringTable.Literal565() },
            { StringTable.Literal566(), StringTable.Literal567() },
            { StringTable.Literal568(), StringTable.Literal569() },
            { StringTable.Literal570(), StringTable.Literal571() },
            { StringTable.Literal572(), StringTable.Literal573() },
            { StringTable.Literal574(), StringTable.Literal575() },
            { StringTable.Literal576(), StringTable.Literal577() },
            { StringTable.Literal578(), StringTable.Literal579() },
            { StringTable.Literal580(), StringTable.Literal581() },
            { StringTable.Literal582(), StringTable.Literal583() },
            { StringTable.Literal584(), StringTable.Literal585() },
            { StringTable.Literal586(), StringTable.Literal587() },
            { StringTable.Literal588(), StringTable.Literal589() },
            { StringTable.Literal590(), StringTable.Literal591() },
            { StringTable.Literal592(), StringTable.Literal593() },
            { StringTable.Literal594(), StringTable.Literal595() },
            { StringTable.Literal596(), StringTable.Literal597() },
            { StringTable.Literal598(), StringTable.Literal599() },
            { StringTable.Literal600(), StringTable.Literal601() },
            { StringTable.Literal602(), StringTable.Literal603() },
            { StringTable.Literal604(), StringTable.Literal605() },
            { StringTable.Literal606(), StringTable.Literal607() },
            { StringTable.Literal608(), StringTable.Literal609() },
            { StringTable.Literal610(), StringTable.Literal611() },
            { StringTable.Literal612(), StringTable.Literal613() },
            { StringTable.Literal614(), StringTable.Literal615() },
            { StringTable.Literal616(), StringTable.Literal617() },
            { StringTable.Literal618(), StringTable.Literal619() },
            { StringTable.Literal620(), StringTable.Literal621() },
            { StringTable.Literal622(), StringTable.Literal623() },
            { StringTable.Literal624(), StringTable.Literal625() },
            { StringTable.Literal626(), StringTable.Literal627() },
            { StringTable.Literal628(), StringTable.Literal629() },
            { StringTable.Literal630(), StringTable.Literal631() },
            { StringTable.Literal632(), StringTable.Literal633() },
            { StringTable.Literal634(), StringTable.Literal635() },
            { StringTable.Literal636(), StringTable.Literal637() },
            { StringTable.Literal638(), StringTable.Literal639() },
            { StringTable.Literal640(), StringTable.Literal641() },
            { StringTable.Literal642(), StringTable.Literal643() },
            { StringTable.Literal644(), StringTable.Literal645() },
            { StringTable.Literal646(), StringTable.Literal647() },
            { StringTable.Literal648(), StringTable.Literal649() },
            { StringTable.Literal650(), StringTable.Literal651() },
            { StringTable.Literal652(), StringTable.Literal653() },
            { StringTable.Literal654(), StringTable.Literal655() },
            { StringTable.Literal656(), StringTable.Literal657() },
            { StringTable.Literal658(), StringTable.Literal659() },
            { StringTable.Literal660(), StringTable.Literal661() },
            { StringTable.Literal662(), StringTable.Literal663() },
            { StringTable.Literal664(), StringTable.Literal665() },
            { StringTable.Literal666(), StringTable.Literal667() },
            { StringTable.Literal668(), StringTable.Literal669() },
            { StringTable.Literal670(), StringTable.Literal671() },
            { StringTable.Literal672(), StringTable.Literal673() },
            { StringTable.Literal674(), StringTable.Literal675() },
            { StringTable.Literal676(), StringTable.Literal677() },
            { StringTable.Literal678(), StringTable.Literal679() },
            { StringTable.Literal680(), StringTable.Literal681() },
            { StringTable.Literal682(), StringTable.Literal683() },
            { StringTable.Literal684(), StringTable.Literal685() },
            { StringTable.Literal686(), StringTable.Literal687() },
            { StringTable.Literal688(), StringTable.Literal689() },
            { StringTable.Literal690(), StringTable.Literal691() },
            { StringTable.Literal692(), StringTable.Literal693() },
            { StringTable.Literal694(), StringTable.Literal695() },
            { StringTable.Literal696(), StringTable.Literal697() },
            { StringTable.Literal698(), StringTable.Literal699() },
            { StringTable.Literal700(), StringTable.Literal701() },
            { StringTable.Literal702(), StringTable.Literal703() },
            { StringTable.Literal704(), StringTable.Literal705() },
            { StringTable.Literal706(), StringTable.Literal707() },
            { StringTable.Literal708(), StringTable.Literal709() },
            { StringTable.Literal710(), StringTable.Literal711() },
            { StringTable.Literal712(), StringTable.Literal713() },
            { StringTable.Literal714(), StringTable.Literal715() },
            { StringTable.Literal716(), StringTable.Literal717() },
            { StringTable.Literal718(), StringTable.Literal719() },
            { StringTable.Literal720(), StringTable.Literal721() },
            { StringTable.Literal722(), StringTable.Literal723() },
            { StringTable.Literal724(), StringTable.Literal725() },
            { StringTable.Literal726(), StringTable.Literal727() },
            { StringTable.Literal728(), StringTable.Literal729() },
            { StringTable.Literal730(), StringTable.Literal731() },
            { StringTable.Literal732(), StringTable.Literal733() },
            { StringTable.Literal734(), StringTable.Literal735() },
            { StringTable.Literal736(), StringTable.Literal725() },
            { StringTable.Literal737(), StringTable.Literal738() },
            { StringTable.Literal739(), StringTable.Literal740() },
            { StringTable.Literal741(), StringTable.Literal742() },
            { StringTable.Literal743(), StringTable.Literal744() },
            { StringTable.Literal745(), StringTable.Literal746() },
            { StringTable.Literal747(), StringTable.Literal748() },
            { StringTable.Literal749(), StringTable.Literal750() },
            { StringTable.Literal751(), StringTable.Literal752() },
            { StringTable.Literal753(), StringTable.Literal754() },
            { StringTable.Literal755(), StringTable.Literal756() },
            { StringTable.Literal757(), StringTable.Literal758() },
            { StringTable.Literal759(), StringTable.Literal760() },
            { StringTable.Literal761(), StringTable.Literal762() },
            { StringTable.Literal763(), StringTable.Literal764() },
            { StringTable.Literal765(), StringTable.Literal766() },
            { StringTable.Literal767(), StringTable.Literal768() },
            { StringTable.Literal769(), StringTable.Literal770() },
            { StringTable.Literal771(), StringTable.Literal772() },
            { StringTable.Literal773(), StringTable.Literal774() },
            { StringTable.Literal775(), StringTable.Literal776() },
            { StringTable.Literal777(), StringTable.Literal778() },
            { StringTable.Literal779(), StringTable.Literal780() },
            { StringTable.Literal781(), StringTable.Literal782() },
            { StringTable.Literal783(), StringTable.Literal784() },
            { StringTable.Literal785(), StringTable.Literal786() },
            { StringTable.Literal787(), StringTable.Literal788() },
            { StringTable.Literal789(), StringTable.Literal790() },
            { StringTable.Literal791(), StringTable.Literal792() },
            { StringTable.Literal793(), StringTable.Literal794() },
            { StringTable.Literal795(), StringTable.Literal796() },
            { StringTable.Literal797(), StringTable.Literal794() },
            { StringTable.Literal798(), StringTable.Literal799() },
            { StringTable.Literal800(), StringTable.Literal801() },
            { StringTable.Literal802(), StringTable.Literal803() },
            { StringTable.Literal804(), StringTable.Literal805() },
            { StringTable.Literal806(), StringTable.Literal807() },
            { StringTable.Literal808(), StringTable.Literal809() },
            { StringTable.Literal810(), StringTable.Literal811() },
            { StringTable.Literal812(), StringTable.Literal813() },
            { StringTable.Literal814(), StringTable.Literal815() },
            { StringTable.Literal816(), StringTable.Literal817() },
            { StringTable.Literal818(), StringTable.Literal819() },
            { StringTable.Literal820(), StringTable.Literal821() },
            { StringTable.Literal822(), StringTable.Literal823() },
            { StringTable.Literal824(), StringTable.Literal825() },
            { StringTable.Literal826(), StringTable.Literal827() },
            { StringTable.Literal828(), StringTable.Literal829() },
            { StringTable.Literal830(), StringTable.Literal831() },
            { StringTable.Literal832(), StringTable.Literal833() },
            { StringTable.Literal834(), StringTable.Literal835() },
            { StringTable.Literal836(), StringTable.Literal837() },
            { StringTable.Literal838(), StringTable.Literal839() },
            { StringTable.Literal840(), StringTable.Literal841() },
            { StringTable.Literal842(), StringTable.Literal843() },
            { StringTable.Literal844(), StringTable.Literal845() },
            { StringTable.Literal846(), StringTable.Literal847() },
            { StringTable.Literal848(), StringTable.Literal849() },
            { StringTable.Literal850(), StringTable.Literal851() },
            { StringTable.Literal852(), StringTable.Literal853() },
            { StringTable.Literal854(), StringTable.Literal853() },
            { StringTable.Literal855(), StringTable.Literal856() },
            { StringTable.Literal857(), StringTable.Literal858() },
            { StringTable.Literal859(), StringTable.Literal860() },
            { StringTable.Literal861(), StringTable.Literal862() },
            { StringTable.Literal863(), StringTable.Literal864() },
            { StringTable.Literal865(), StringTable.Literal866() },
            { StringTable.Literal867(), StringTable.Literal868() },
            { StringTable.Literal869(), StringTable.Literal870() },
            { StringTable.Literal871(), StringTable.Literal872() },
            { StringTable.Literal873(), StringTable.Literal874() },
            { StringTable.Literal875(), StringTable.Literal876() },
            { StringTable.Literal877(), StringTable.Literal876() },
            { StringTable.Literal878(), StringTable.Literal879() },
            { StringTable.Literal880(), StringTable.Literal881() },
            { StringTable.Literal882(), StringTable.Literal883() },
            { StringTable.Literal884(), StringTable.Literal885() },
            { StringTable.Literal886(), StringTable.Literal887() },
            { StringTable.Literal888(), StringTable.Literal889() },
            { StringTable.Literal890(), StringTable.Literal891() },
            { StringTable.Literal892(), StringTable.Literal893() },
            { StringTable.Literal894(), StringTable.Literal895() },
            { StringTable.Literal896(), StringTable.Literal897() },
            { StringTable.Literal898(), StringTable.Literal899() },
            { StringTable.Literal900(), StringTable.Literal901() },
            { StringTable.Literal902(), StringTable.Literal903() },
            { StringTable.Literal904(), StringTable.Literal905() },
            { StringTable.Literal906(), StringTable.Literal907() },
            { StringTable.Literal908(), StringTable.Literal909() },
            { StringTable.Literal910(), StringTable.Literal911() },
            { StringTable.Literal912(), StringTable.Literal913() },
            { StringTable.Literal914(), StringTable.Literal915() },
            { StringTable.Literal916(), StringTable.Literal917() },
            { StringTable.Literal918(), StringTable.Literal919() },
            { StringTable.Literal920(), StringTable.Literal921() },
            { StringTable.Literal922(), StringTable.Literal923() },
            { StringTable.Literal924(), StringTable.Literal925() },
            { StringTable.Literal926(), StringTable.Literal927() },
            { StringTable.Literal928(), StringTable.Literal929() },
            { StringTable.Literal930(), StringTable.Literal931() },
            { StringTable.Literal932(), StringTable.Literal933() },
            { StringTable.Literal934(), StringTable.Literal935() },
            { StringTable.Literal936(), StringTable.Literal937() },
            { StringTable.Literal938(), StringTable.Literal939() },
            { StringTable.Literal940(), StringTable.Literal941() },
            { StringTable.Literal942(), StringTable.Literal943() },
            { StringTable.Literal944(), StringTable.Literal945() },
            { StringTable.Literal946(), StringTable.Literal947() },
            { StringTable.Literal948(), StringTable.Literal949() },
            { StringTable.Literal950(), StringTable.Literal951() },
            { StringTable.Literal952(), StringTable.Literal953() },
            { StringTable.Literal954(), StringTable.Literal955() },
            { StringTable.Literal956(), StringTable.Literal957() },
            { StringTable.Literal958(), StringTable.Literal959() },
            { StringTable.Literal960(), StringTable.Literal961() },
            { StringTable.Literal962(), StringTable.Literal963() },
            { StringTable.Literal964(), StringTable.Literal965() },
            { StringTable.Literal966(), StringTable.Literal967() },
            { StringTable.Literal968(), StringTable.Literal969() },
            { StringTable.Literal970(), StringTable.Literal971() },
            { StringTable.Literal972(), StringTable.Literal973() },
            { StringTable.Literal974(), StringTable.Literal975() },
            { StringTable.Literal976(), StringTable.Literal977() },
            { StringTable.Literal978(), StringTable.Literal979() },
            { StringTable.Literal980(), StringTable.Literal981() },
            { StringTable.Literal982(), StringTable.Literal983() },
            { StringTable.Literal984(), StringTable.Literal985() },
            { StringTable.Literal986(), StringTable.Literal987() },
            { StringTable.Literal988(), StringTable.Literal989() },
            { StringTable.Literal990(), StringTable.Literal991() },
            { StringTable.Literal992(), StringTable.Literal993() },
            { StringTable.Literal994(), StringTable.Literal995() },
            { StringTable.Literal996(), StringTable.Literal997() },
            { StringTable.Literal998(), StringTable.Literal999() },
            { StringTable.Literal1000(), StringTable.Literal1001() },
            { StringTable.Literal1002(), StringTable.Literal1003() },
            { StringTable.Literal1004(), StringTable.Literal1005() },
            { StringTable.Literal1006(), StringTable.Literal1007() },
            { StringTable.Literal1008(), StringTable.Literal1009() },
            { StringTable.Literal1010(), StringTable.Literal1011() },
            { StringTable.Literal1012(), StringTable.Literal1013() },
            { StringTable.Literal1014(), StringTable.Literal1015() },
            { StringTable.Literal1016(), StringTable.Literal1017() },
            { StringTable.Literal1018(), StringTable.Literal1019() },
            { StringTable.Literal1020(), StringTable.Literal1021() },
            { StringTable.Literal1022(), StringTable.Literal1023() },
            { StringTable.Literal1024(), StringTable.Literal1025() },
            { StringTable.Literal1026(), StringTable.Literal1027() },
            { StringTable.Literal1028(), StringTable.Literal1029() },
            { StringTable.Literal1030(), StringTable.Literal1031() },
            { StringTable.Literal1032(), StringTable.Literal1033() },
            { StringTable.Literal1034(), StringTable.Literal1035() },
            { StringTable.Literal1036(), StringTable.Literal1037() },
            { StringTable.Literal1038(), StringTable.Literal1039() },
            { StringTable.Literal1040(), StringTable.Literal1041() },
            { StringTable.Literal1042(), StringTable.Literal1043() },
            { StringTable.Literal1044(), StringTable.Literal1045() },
            { StringTable.Literal1046(), StringTable.Literal1047() },
            { StringTable.Literal1048(), StringTable.Literal1049() },
            { StringTable.Literal1050(), StringTable.Literal1051() },
            { StringTable.Literal1052(), StringTable.Literal1053() },
            { StringTable.Literal1054(), StringTable.Literal1055() },
            { StringTable.Literal1056(), StringTable.Literal1057() },
            { StringTable.Literal1058(), StringTable.Literal1059() },
            { StringTable.Literal1060(), StringTable.Literal1061() },
            { StringTable.Literal1062(), StringTable.Literal1063() },
            { StringTable.Literal1064(), StringTable.Literal1065() },
            { StringTable.Literal1066(), StringTable.Literal1067() },
            { StringTable.Literal1068(), StringTable.Literal1069() },
            { StringTable.Literal1070(), StringTable.Literal1071() },
            { StringTable.Literal1072(), StringTable.Literal1073() },
            { StringTable.Literal1074(), StringTable.Literal1075() },
            { StringTable.Literal1076(), StringTable.Literal1077() },
            { StringTable.Literal1078(), StringTable.Literal1079() },
            { StringTable.Literal1080(), StringTable.Literal1081() },
            { StringTable.Literal1082(), StringTable.Literal1083() },
            { StringTable.Literal1084(), StringTable.Literal1085() },
            { StringTable.Literal1086(), StringTable.Literal1087() },
            { StringTable.Literal1088(), StringTable.Literal1089() },
            { StringTable.Literal1090(), StringTable.Literal1091() },
            { StringTable.Literal1092(), StringTable.Literal1093() },
            { StringTable.Literal1094(), StringTable.Literal1095() },
            { StringTable.Literal1096(), StringTable.Literal1097() },
            { StringTable.Literal1098(), StringTable.Literal1099() },
            { StringTable.Literal1100(), StringTable.Literal1101() },
            { StringTable.Literal1102(), StringTable.Literal1103() },
            { StringTable.Literal1104(), StringTable.Literal1105() },
            { StringTable.Literal1106(), StringTable.Literal1107() },
            { StringTable.Literal1108(), StringTable.Literal1109() },
            { StringTable.Literal1110(), StringTable.Literal1111() },
            { StringTable.Literal1112(), StringTable.Literal1113() },
            { StringTable.Literal1114(), StringTable.Literal1115() },
            { StringTable.Literal1116(), StringTable.Literal1117() },
            { StringTable.Literal1118(), StringTable.Literal1119() },
            { StringTable.Literal1120(), StringTable.Literal1121() },
            { StringTable.Literal1122(), StringTable.Literal1123() },
            { StringTable.Literal1124(), StringTable.Literal1125() },
            { StringTable.Literal1126(), StringTable.Literal1127() },
            { StringTable.Literal1128(), StringTable.Literal1129() },
            { StringTable.Literal1130(), StringTable.Literal1131() },
            { StringTable.Literal1132(), StringTable.Literal1133() },
            { StringTable.Literal1134(), StringTable.Literal1135() },
            { StringTable.Literal1136(), StringTable.Literal1137() },
            { StringTable.Literal1138(), StringTable.Literal1139() },
            { StringTable.Literal1140(), StringTable.Literal1141() },
            { StringTable.Literal1142(), StringTable.Literal1143() },
            { StringTable.Literal1144(), StringTable.Literal1145() },
            { StringTable.Literal1146(), StringTable.Literal1147() },
            { StringTable.Literal1148(), StringTable.Literal1149() },
            { StringTable.Literal1150(), StringTable.Literal1151() },
            { StringTable.Literal1152(), StringTable.Literal1153() },
            { StringTable.Literal1154(), StringTable.Literal1155() },
            { StringTable.Literal1156(), StringTable.Literal1157() },
            { StringTable.Literal1158(), StringTable.Literal1159() },
            { StringTable.Literal1160(), StringTable.Literal1161() },
            { StringTable.Literal1162(), StringTable.Literal1163() },
            { StringTable.Literal1164(), StringTable.Literal1165() },
            { StringTable.Literal1166(), StringTable.Literal1167() },
            { StringTable.Literal1168(), StringTable.Literal1169() },
            { StringTable.Literal1170(), StringTable.Literal1171() },
            { StringTable.Literal1172(), StringTable.Literal1173() },
            { StringTable.Literal1174(), StringTable.Literal1175() },
            { StringTable.Literal1176(), StringTable.Literal1177() },
            { StringTable.Literal1178(), StringTable.Literal1179() },
            { StringTable.Literal1180(), StringTable.Literal1181() },
            { StringTable.Literal1182(), StringTable.Literal1183() },
            { StringTable.Literal1184(), StringTable.Literal1185() },
            { StringTable.Literal1186(), StringTable.Literal1187() },
            { StringTable.Literal1188(), StringTable.Literal1189() },
            { StringTable.Literal1190(), StringTable.Literal1191() },
            { StringTable.Literal1192(), StringTable.Literal1193() },
            { StringTable.Literal1194(), StringTable.Literal1195() },
            { StringTable.Literal1196(), StringTable.Literal1197() },
            { StringTable.Literal1198(), StringTable.Literal1199() },
            { StringTable.Literal1200(), StringTable.Literal1201() },
            { StringTable.Literal1202(), StringTable.Literal1203() },
            { StringTable.Literal1204(), StringTable.Literal1205() },
            { StringTable.Literal1206(), StringTable.Literal1207() },
            { StringTable.Literal1208(), StringTable.Literal1209() },
            { StringTable.Literal1210(), StringTable.Literal1211() },
            { StringTable.Literal1212(), StringTable.Literal1213() },
            { StringTable.Literal1214(), StringTable.Literal1215() },
            { StringTable.Literal1216(), StringTable.Literal1217() },
            { StringTable.Literal1218(), StringTable.Literal1219() },
            { StringTable.Literal1220(), StringTable.Literal1221() },
            { StringTable.Literal1222(), StringTable.Literal1223() },
            { StringTable.Literal1224(), StringTable.Literal1225() },
            { StringTable.Literal1226(), StringTable.Literal1227() },
            { StringTable.Literal1228(), StringTable.Literal1229() },
            { StringTable.Literal1230(), StringTable.Literal1231() },
            { StringTable.Literal1232(), StringTable.Literal1233() },
            { StringTable.Literal1234(), StringTable.Literal1235() },
            { StringTable.Literal1236(), StringTable.Literal1237() },
            { StringTable.Literal1238(), StringTable.Literal1239() },
            { StringTable.Literal1240(), StringTable.Literal1241() },
            { StringTable.Literal1242(), StringTable.Literal1243() },
            { StringTable.Literal1244(), StringTable.Literal1245() },
            { StringTable.Literal1246(), StringTable.Literal1247() },
            { StringTable.Literal1248(), StringTable.Literal1249() },
            { StringTable.Literal1250(), StringTable.Literal1251() },
            { StringTable.Literal1252(), StringTable.Literal1253() },
            { StringTable.Literal1254(), StringTable.Literal1255() },
            { StringTable.Literal1256(), StringTable.Literal1257() },
            { StringTable.Literal1258(), StringTable.Literal1259() },
            { StringTable.Literal1260(), StringTable.Literal1261() },
            { StringTable.Literal1262(), StringTable.Literal1263() },
            { StringTable.Literal1264(), StringTable.Literal1265() },
            { StringTable.Literal1266(), StringTable.Literal1267() },
            { StringTable.Literal1268(), StringTable.Literal1269() },
            { StringTable.Literal1270(), StringTable.Literal1271() },
            { StringTable.Literal1272(), StringTable.Literal1273() },
            { StringTable.Literal1274(), StringTable.Literal1275() },
            { StringTable.Literal1276(), StringTable.Literal1277() },
            { StringTable.Literal1278(), StringTable.Literal1279() },
            { StringTable.Literal1280(), StringTable.Literal1281() },
            { StringTable.Literal1282(), StringTable.Literal1283() },
            { StringTable.Literal1284(), StringTable.Literal1285() },
            { StringTable.Literal1286(), StringTable.Literal1287() },
            { StringTable.Literal1288(), StringTable.Literal1289() },
            { StringTable.Literal1290(), StringTable.Literal1291() },
            { StringTable.Literal1292(), StringTable.Literal1293() },
            { StringTable.Literal1294(), StringTable.Literal1295() },
            { StringTable.Literal1296(), StringTable.Literal1297() },
            { StringTable.Literal1298(), StringTable.Literal1299() },
            { StringTable.Literal1300(), StringTable.Literal1301() },
            { StringTable.Literal1302(), StringTable.Literal1303() },
            { StringTable.Literal1304(), StringTable.Literal1305() },
            { StringTable.Literal1306(), StringTable.Literal1307() },
            { StringTable.Literal1308(), StringTable.Literal1309() },
            { StringTable.Literal1310(), StringTable.Literal1311() },
            { StringTable.Literal1312(), StringTable.Literal1313() },
            { StringTable.Literal1314(), StringTable.Literal1315() },
            { StringTable.Literal1316(), StringTable.Literal1317() },
            { StringTable.Literal1318(), StringTable.Literal1319() },
            { StringTable.Literal1320(), StringTable.Literal1321() },
            { StringTable.Literal1322(), StringTable.Literal1323() },
            { StringTable.Literal1324(), StringTable.Literal1325() },
            { StringTable.Literal1326(), StringTable.Literal1327() },
            { StringTable.Literal1328(), StringTable.Literal1329() },
            { StringTable.Literal1330(), StringTable.Literal1331() },
            { StringTable.Literal1332(), StringTable.Literal1333() },
            { StringTable.Literal1334(), StringTable.Literal1335() },
            { StringTable.Literal1336(), StringTable.Literal1337() },
            { StringTable.Literal1338(), StringTable.Literal1339() },
            { StringTable.Literal1340(), StringTable.Literal1341() },
            { StringTable.Literal1342(), StringTable.Literal1343() },
            { StringTable.Literal1344(), StringTable.Literal1345() },
            { StringTable.Literal1346(), StringTable.Literal1347() },
            { StringTable.Literal1348(), StringTable.Literal1349() },
            { StringTable.Literal1350(), StringTable.Literal1351() },
            { StringTable.Literal1352(), StringTable.Literal1353() },
            { StringTable.Literal1354(), StringTable.Literal1355() },
            { StringTable.Literal1356(), StringTable.Literal1357() },
            { StringTable.Literal1358(), StringTable.Literal1359() },
            { StringTable.Literal1360(), StringTable.Literal1361() },
            { StringTable.Literal1362(), StringTable.Literal1363() },
            { StringTable.Literal1364(), StringTable.Literal1365() },
            { StringTable.Literal1366(), StringTable.Literal1367() },
            { StringTable.Literal1368(), StringTable.Literal1369() },
            { StringTable.Literal1370(), StringTable.Literal1371() },
            { StringTable.Literal1372(), StringTable.Literal1373() },
            { StringTable.Literal1374(), StringTable.Literal1375() },
            { StringTable.Literal1376(), StringTable.Literal1377() },
            { StringTable.Literal1378(), StringTable.Literal1379() },
            { StringTable.Literal1380(), StringTable.Literal1381() },
            { StringTable.Literal1382(), StringTable.Literal1383() },
            { StringTable.Literal1384(), StringTable.Literal1385() },
            { StringTable.Literal1386(), StringTable.Literal1387() },
            { StringTable.Literal1388(), StringTable.Literal1389() },
            { StringTable.Literal1390(), StringTable.Literal1391() },
            { StringTable.Literal1392(), StringTable.Literal1393() },
            { StringTable.Literal1394(), StringTable.Literal1395() },
            { StringTable.Literal1396(), StringTable.Literal1397() },
            { StringTable.Literal1398(), StringTable.Literal1399() },
            { StringTable.Literal1400(), StringTable.Literal1401() },
            { StringTable.Literal1402(), StringTable.Literal1403() },
            { StringTable.Literal1404(), StringTable.Literal1405() },
            { StringTable.Literal1406(), StringTable.Literal1407() },
            { StringTable.Literal1408(), StringTable.Literal1409() },
            { StringTable.Literal1410(), StringTable.Literal1411() },
            { StringTable.Literal1412(), StringTable.Literal1413() },
            { StringTable.Literal1414(), StringTable.Literal1415() },
            { StringTable.Literal1416(), StringTable.Literal1417() },
            { StringTable.Literal1418(), StringTable.Literal1419() },
            { StringTable.Literal1420(), StringTable.Literal1421() },
            { StringTable.Literal1422(), StringTable.Literal1423() },
            { StringTable.Literal1424(), StringTable.Literal1425() },
            { StringTable.Literal1426(), StringTable.Literal1427() },
            { StringTable.Literal1428(), StringTable.Literal1429() },
            { StringTable.Literal1430(), StringTable.Literal1431() },
            { StringTable.Literal1432(), StringTable.Literal1433() },
            { StringTable.Literal1434(), StringTable.Literal1435() },
            { StringTable.Literal1436(), StringTable.Literal1437() },
            { StringTable.Literal1438(), StringTable.Literal1439() },
            { StringTable.Literal1440(), StringTable.Literal1441() },
            { StringTable.Literal1442(), StringTable.Literal1443() },
            { StringTable.Literal1444(), StringTable.Literal1445() },
            { StringTable.Literal1446(), StringTable.Literal1447() },
            { StringTable.Literal1448(), StringTable.Literal1449() },
            { StringTable.Literal1450(), StringTable.Literal1451() },
            { StringTable.Literal1452(), StringTable.Literal1453() },
            { StringTable.Literal1454(), StringTable.Literal1455() },
            { StringTable.Literal1456(), StringTable.Literal1457() },
            { StringTable.Literal1458(), StringTable.Literal1459() },
            { StringTable.Literal1460(), StringTable.Literal1461() },
            { StringTable.Literal1462(), StringTable.Literal1463() },
            { StringTable.Literal1464(), StringTable.Literal1465() },
            { StringTable.Literal1466(), StringTable.Literal1467() },
            { StringTable.Literal1468(), StringTable.Literal1469() },
            { StringTable.Literal1470(), StringTable.Literal1471() },
            { StringTable.Literal1472(), StringTable.Literal1473() },
            { StringTable.Literal1474(), StringTable.Literal1475() },
            { StringTable.Literal1476(), StringTable.Literal1477() },
            { StringTable.Literal1478(), StringTable.Literal1479() },
            { StringTable.Literal1480(), StringTable.Literal1481() },
            { StringTable.Literal1482(), StringTable.Literal1483() },
            { StringTable.Literal1484(), StringTable.Literal1485() },
            { StringTable.Literal1486(), StringTable.Literal1487() },
            { StringTable.Literal1488(), StringTable.Literal1489() },
            { StringTable.Literal1490(), StringTable.Literal1491() },
            { StringTable.Literal1492(), StringTable.Literal1493() },
            { StringTable.Literal1494(), StringTable.Literal1495() },
            { StringTable.Literal1496(), StringTable.Literal1497() },
            { StringTable.Literal1498(), StringTable.Literal1499() },
            { StringTable.Literal1500(), StringTable.Literal1501() },
            { StringTable.Literal1502(), StringTable.Literal1503() },
            { StringTable.Literal1504(), StringTable.Literal1505() },
            { StringTable.Literal1506(), StringTable.Literal1507() },
            { StringTable.Literal1508(), StringTable.Literal1509() },
            { StringTable.Literal1510(), StringTable.Literal1511() },
            { StringTable.Literal1512(), StringTable.Literal1513() },
            { StringTable.Literal1514(), StringTable.Literal1515() },
            { StringTable.Literal1516(), StringTable.Literal1517() },
            { StringTable.Literal1518(), StringTable.Literal1519() },
            { StringTable.Literal1520(), StringTable.Literal1521() },
            { StringTable.Literal1522(), StringTable.Literal1523() },
            { StringTable.Literal1524(), StringTable.Literal1525() },
            { StringTable.Literal1526(), StringTable.Literal1527() },
            { StringTable.Literal1528(), StringTable.Literal1529() },
            { StringTable.Literal1530(), StringTable.Literal1531() },
            { StringTable.Literal1532(), StringTable.Literal1533() },
        };
        public static string NO_LICENSES_AVAILABLE = StringTable.Literal1534();
        public static string INVALID_YEAR = StringTable.Literal1535();
        public static string MISSING_KEY_FILE = StringTable.Literal1536();
        public static string WIBUKEY_SERVER = StringTable.Literal1537();
        public static string ENTRY_NOT_FOUND = StringTable.Literal1538();
        public static string SERVER_REGISTERED = StringTable.Literal1539();
        public static string SERVER_CHANGED = StringTable.Literal1540();
        public static string CONNECTION_ERROR = StringTable.Literal1541();
        public static string CONNECTION_ERROR_UNLINK = StringTable.Literal1542();
        public static string KEYSERVER_RUNNING = StringTable.Literal1543();
        public static string KEY_RUNNING = StringTable.Literal1544();
        public static string TERMINAL_SERVER = StringTable.Literal1545();
        public static string BASIC_MODULES = StringTable.Literal1546();
        public static string CONNECTION_KEYSERVER = StringTable.Literal1547();
        public static string KEY_NOT_AVAILABLE = StringTable.Literal1548();
        public static string LOCAL_KEY = StringTable.Literal1549();
        public static string KEY_TYPE = StringTable.Literal1550();
        public static string INVALID_ASSEMBLY = StringTable.Literal1551();
        public static string MISSING_CONFIG_FILE = StringTable.Literal1552();
        public static string INVALID_PORT = StringTable.Literal1553();
        public static string KEYSERVER_SERVICE = StringTable.Literal1554();
        public static string KEYSERVER_CONNECT = StringTable.Literal1555();
        public static string KEYSERVER_LOG = StringTable.Literal1556();
        public static string SESSION = StringTable.Literal1557();
        public static string WINDOWS_USER = StringTable.Literal1558();
        public static string TOTAL_LICENSES = StringTable.Literal1559();
        public static string REMAINING_LICENSES = StringTable.Literal1560();
        public static string KEYSERVER_NOTSTART = StringTable.Literal1561();
        public static string KEY_FORMAT = StringTable.Literal1562();
        public static string SERVER_NAME = StringTable.Literal1563();
        public static string SERVER_PORT = StringTable.Literal1564();
        public static string START_SERVICE = "start";
        public static string STOP_SERVICE = "stop";
        public static string KEY_BLOCKED = StringTable.Literal1567();
        public static string KEYACCESS = StringTable.Literal1568();
        public static string PROTECTION_AVAILABLE = StringTable.Literal1569();
        public static string ERROR_HEADER = StringTable.Literal1570();
        public static string OTHER_HEADER = StringTable.Literal1571();
        public static string MACHINE_CODE_FORMAT = StringTable.Literal1572();
        public static string WMI_NOT_ACCESSIBLE = StringTable.Literal1573();
        public static string VIRTUAL_MACHINE = StringTable.Literal1574();
        public static string NON_EMBEDDED = StringTable.Literal1575();
        public static string FORBIDDEN_EXTERNAL_CONNECTION = StringTable.Literal1576();
        public static string BACKUP_REMINDER = StringTable.Literal1577();
        public static string BACKUP_MODE = StringTable.Literal1578();
        public static string BACKUP_MODE_MAIL_SUBJECT = "CodeKey keyserver DOWN due to storage mode";
        public static string BACKUP_MODE_MAIL = StringTable.Literal1580();
        public static string RESTORE_NORMAL_MODE = StringTable.Literal1581();
        public static string CODEKEY_KEYSERVER_FAILED_MAIL_SUBJECT = "CodeKey keyserver DOWN due to missing numeric Host";
        public static string CODEKEY_KEYSERVER_FAILED_MAIL = StringTable.Literal1583();
        #endregion

        /// <summary>
        /// Returns the text for a message key in the current UI language. The lookup tries the full
        /// culture name first, then the parent culture's name, then defaultLanguage. If none of
        /// these has an entry, it returns an empty string rather than throwing, so callers cannot
        /// tell a missing entry from one whose text is empty.
        /// </summary>
        private static string  GetLocalizedMessage(string key)
        {
            string language = System.Globalization.CultureInfo.CurrentUICulture.Name;
            // Every culture whose uppercased name starts with KEY_CHINESE is folded into the
            // single code KEY_CHINESE_CODE. All Chinese variants therefore share one set of
            // entries. ToUpper here uses the current culture.
            if (language.ToUpper().StartsWith(KEY_CHINESE))
            {
                language = KEY_CHINESE_CODE;
            }

            if (KEY_STRINGS.ContainsKey(key + SEPARATOR + language))
            {
                return KEY_STRINGS[key + SEPARATOR + language];
            }
            // A neutral culture such as one without a region is tried next, so a regional UI
            // culture still finds entries stored under its language.
            if (System.Globalization.CultureInfo.CurrentUICulture.Parent != null &&
                KEY_STRINGS.ContainsKey(key + SEPARATOR + System.Globalization.CultureInfo.CurrentUICulture.Parent.Name ))
            {
                return KEY_STRINGS[key + SEPARATOR + System.Globalization.CultureInfo.CurrentUICulture.Parent.Name];
            }
            // defaultLanguage is the last fallback. Every message key needs an entry for it if
            // users of unlisted languages are to see any text.
            if (KEY_STRINGS.ContainsKey(key + SEPARATOR + defaultLanguage))
            {
                return KEY_STRINGS[key + SEPARATOR + defaultLanguage];
            }
            return string.Empty;
        }        

        /// <summary>
        /// Builds the machine identification line. It picks a key suffix from 1 to 7 using the
        /// current week of the year and the day of the week, looks up the text stored under
        /// KEY_FORMAT plus that digit, and appends INDENT and a random number that is zero or
        /// negative. Because the number changes on every call, two calls never reliably return the
        /// same line.
        /// </summary>
        private static string BuildMachineID()
        {            

            System.Globalization.DateTimeFormatInfo cultureInfo = System.Globalization.DateTimeFormatInfo.CurrentInfo;
            System.Globalization.Calendar calendar = cultureInfo.Calendar;

            // Calculate Sunday based week 1 day of the week number: 0 - 6
            int weekNumber = calendar.GetWeekOfYear(System.DateTime.Today, cultureInfo.CalendarWeekRule, cultureInfo.FirstDayOfWeek);
            // DayOfWeek runs from Sunday = 0 to Saturday = 6, so todayNumber is always in 0..6.
            // Formatting with "d" gives the numeric value rather than the day name.
            int todayNumber = Convert.ToInt16(calendar.GetDayOfWeek(System.DateTime.Today).ToString("d"));

            // Maps the week number into 1..7. For example, week 10 gives 10 % 7 + 1 = 4.
            int c = (weekNumber % 7) + 1;

            // The offset alternates with the day: days 0, 2, 4 and 6 give 0, -1, -2 and -3, and
            // days 1, 3 and 5 give 1, 2 and 3. The sum c + w therefore lies in -2..10 before
            // wrapping.
            int w;
            if ((todayNumber % 2) == 0)
            {
                w = ((todayNumber / 2) * -1);
            }
            else
            {
                w = ((todayNumber + 1) / 2);            
            }

            // Adding check to be able to 
            // return the correct value when we
            // need to decrease the number
            int result = c + w;
            // Wraps sums above 7 back into range. For example, c = 7 on day 5 gives 7 + 3 = 10,
            // which becomes 3.
            if (result > 7)
            {
                result = result - 7;
            }
            // Wraps zero and negative sums into range. For example, c = 1 on Saturday gives 1 - 3
            // = -2, which becomes 5. After both checks the result is always 1..7.
            if (result <= 0)
            {
                result = result + 7;
            }
            if (todayNumber == 7)
            {
                result = c;
            }

            // Next(Int32.MaxValue) returns 0..Int32.MaxValue-1. Negating it gives
            // -(Int32.MaxValue-1)..0, so the value never overflows. A zero prints as "0", without
            // a minus sign.
            System.Random rnd = new Random();
            // Appending a digit means the key passed here never equals KEY_FORMAT itself.
            // GetMessage therefore does a plain lookup instead of calling back into
            // BuildMachineID.
            return CommonStrings.GetMessage(KEY_FORMAT + result.ToString()) + INDENT + (rnd.Next(Int32.MaxValue) * -1).ToString();
        }

        #region Utilities

        /// <summary>
        /// Writes flags as "Y" or "N". ToBool reads both back to the same value.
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
        /// Reads a flag written by FromBool or taken from text. Null, empty, exactly "N" and
        /// "false" in any letter case give false. Everything else gives true, including "n", "0"
        /// and "no", because the "N" test is case-sensitive.
        /// </summary>
        public static bool ToBool(string value)
        {
            return (!String.IsNullOrEmpty(value) && (value != "N") && !String.Equals(value, "false", StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// KEY_FORMAT is handled specially: instead of a catalogue lookup, it produces a fresh
        /// machine identification line on each call. Any other key goes through the language
        /// fallback and may return an empty string. A null message throws NullReferenceException.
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
        /// Puts a header and a blank line in front of the message. The header is OTHER_HEADER for
        /// the machine line and ERROR_HEADER for everything else. If the message key has no entry,
        /// the result is the header followed by two line breaks and nothing more.
        /// </summary>
        public static string GetExtendedMessage(string message)
        {
            if (message.Equals(KEY_FORMAT))
            {
                return CommonStrings.GetMessage(OTHER_HEADER) + Environment.NewLine + Environment.NewLine + BuildMachineID();
            }
            else
            {
                return CommonStrings.GetMessage(ERROR_HEADER) + Environment.NewLine + Environment.NewLine + CommonStrings.GetMessage(message);
            }
        }
       
        /// <summary>
        /// Joins the numbers with COMMA using the invariant culture, so negative signs and digits
        /// do not depend on the user's settings. A null or empty collection gives an empty string.
        /// The order is the collection's enumeration order.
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
                // A separator is written only between items, never before the first or after the
                // last. Because each number writes at least one digit, the builder is empty only
                // before the first item.
                if (builder.Length > 0)
                {
                    builder.Append(COMMA);
                }
                builder.Append(value.ToString(CultureInfo.InvariantCulture));
            }
            return builder.ToString();
        }

        /// <summary>
        /// Parses a list of integers separated by ','. Null or empty input gives null rather than
        /// an empty array. Only ',' is treated as a separator, so text built by FromList reads back
        /// only while COMMA is that character. For example, "3, 5" gives [3, 5].
        /// </summary>
        public static int[] ToIntegerArray(string text)
        {
            if (String.IsNullOrEmpty(text))
            {
                return null;
            }

            // Each item is parsed on its own. Surrounding whitespace is accepted. An empty item,
            // as in "1,,2" or a trailing comma, throws FormatException. A value outside the Int32
            // range throws OverflowException. Either failure loses the whole array.
            string[] items = text.Split(',');
            int[] arreglo = new int[items.Length];
            int counter = 0;

            foreach (string item in items)
            {
                arreglo.SetValue(Int32.Parse(item, CultureInfo.InvariantCulture), counter);
                counter++;
            }

            return arreglo;
        }

        /// <summary>
        /// Replaces the five predefined XML entities in place. A null text throws
        /// NullReferenceException. Other entities, such as numeric character references, are left
        /// as they are.
        /// </summary>
        public static void TranslateSpecialCharacters(ref string text)
        {
            // Translate some special entities
            text = text.Replace("&amp;", "&");
            // "&amp;" is replaced before the others. An input such as "&amp;lt;" therefore first
            // becomes "&lt;" and then "<", so it is decoded twice.
            text = text.Replace("&lt;", "<");
            text = text.Replace("&gt;", ">");
            text = text.Replace("&apos;", "'");
            // Code point 34 is the double quote character.
            text = text.Replace("&quot;", char.ConvertFromUtf32((int)34));
        }

        #endregion
    }
}
