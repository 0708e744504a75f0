#pragma warning disable 1591

namespace NovaSmartPhone.Android
{
    [System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.2.0.93")]
    public partial class Resource
    {
        static Resource()
        {
            global::Android.Runtime.ResourceIdManager.UpdateIdValues();
        }

        public static void UpdateIdValues()
        {
        }

        public partial class Attribute
        {

            // aapt resource value: 0x7f010000
            public const int font = 2130771968;

            // aapt resource value: 0x7f010001
            public const int fontProviderAuthority = 2130771969;

            // aapt resource value: 0x7f010002
            public const int fontProviderCerts = 2130771970;

            // aapt resource value: 0x7f010003
            public const int fontProviderFetchStrategy = 2130771971;

            // aapt resource value: 0x7f010004
            public const int fontProviderFetchTimeout = 2130771972;

            // aapt resource value: 0x7f010005
            public const int fontProviderPackage = 2130771973;

            // aapt resource value: 0x7f010006
            public const int fontProviderQuery = 2130771974;

            // aapt resource value: 0x7f010007
            public const int fontStyle = 2130771975;

            // aapt resource value: 0x7f010008
            public const int fontWeight = 2130771976;

            static Attribute()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Attribute()
            {
            }
        }

        public partial class Boolean
        {

            // aapt resource value: 0x7f050000
            public const int abc_action_bar_embed_tabs = 2130837504;

            static Boolean()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Boolean()
            {
            }
        }

        public partial class Color
        {

            // aapt resource value: 0x7f060000
            public const int btn_custom_colors = 2130903040;

            // aapt resource value: 0x7f060001
            public const int notification_action_color_filter = 2130903041;

            // aapt resource value: 0x7f060002
            public const int notification_icon_bg_color = 2130903042;

            // aapt resource value: 0x7f060003
            public const int ripple_material_light = 2130903043;

            // aapt resource value: 0x7f060004
            public const int secondary_text_default_material_light = 2130903044;

            // aapt resource value: 0x7f060005
            public const int semitransparentnova = 2130903045;
            
            static Color()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Color()
            {
            }
        }

        public partial class Dimension
        {

            // aapt resource value: 0x7f070000
            public const int compat_button_inset_horizontal_material = 2130968576;

            // aapt resource value: 0x7f070001
            public const int compat_button_inset_vertical_material = 2130968577;

            // aapt resource value: 0x7f070002
            public const int compat_button_padding_horizontal_material = 2130968578;

            // aapt resource value: 0x7f070003
            public const int compat_button_padding_vertical_material = 2130968579;

            // aapt resource value: 0x7f070004
            public const int compat_control_corner_material = 2130968580;

            // aapt resource value: 0x7f070005
            public const int notification_action_icon_size = 2130968581;

            // aapt resource value: 0x7f070006
            public const int notification_action_text_size = 2130968582;

            // aapt resource value: 0x7f070007
            public const int notification_big_circle_margin = 2130968583;

            // aapt resource value: 0x7f070008
            public const int notification_content_margin_start = 2130968584;

            // aapt resource value: 0x7f070009
            public const int notification_large_icon_height = 2130968585;

            // aapt resource value: 0x7f07000a
            public const int notification_large_icon_width = 2130968586;

            // aapt resource value: 0x7f07000b
            public const int notification_main_column_padding_top = 2130968587;

            // aapt resource value: 0x7f07000c
            public const int notification_media_narrow_margin = 2130968588;

            // aapt resource value: 0x7f07000d
            public const int notification_right_icon_size = 2130968589;

            // aapt resource value: 0x7f07000e
            public const int notification_right_side_padding_top = 2130968590;

            // aapt resource value: 0x7f07000f
            public const int notification_small_icon_background_padding = 2130968591;

            // aapt resource value: 0x7f070010
            public const int notification_small_icon_size_as_large = 2130968592;

            // aapt resource value: 0x7f070011
            public const int notification_subtext_size = 2130968593;

            // aapt resource value: 0x7f070012
            public const int notification_top_pad = 2130968594;

            // aapt resource value: 0x7f070013
            public const int notification_top_pad_large_text = 2130968595;
            
            static Dimension()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Dimension()
            {
            }
        }

        public partial class Drawable
        {

            // aapt resource value: 0x7f020000
            public const int appbar_bonbi_rest = 2131034112;

            // aapt resource value: 0x7f020001
            public const int appbar_fin_rest = 2131034113;

            // aapt resource value: 0x7f020002
            public const int appbar_info_rest = 2131034114;

            // aapt resource value: 0x7f020003
            public const int appbar_questionmark_rest = 2131034115;

            // aapt resource value: 0x7f020004
            public const int appbar_repasar_rest = 2131034116;

            // aapt resource value: 0x7f020005
            public const int appbar_resumen_rest = 2131034117;

            // aapt resource value: 0x7f020006
            public const int battery50 = 2131034118;

            // aapt resource value: 0x7f020007
            public const int boton_buena = 2131034119;

            // aapt resource value: 0x7f020008
            public const int boton_check_rest = 2131034120;

            // aapt resource value: 0x7f020009
            public const int boton_correcta = 2131034121;

            // aapt resource value: 0x7f02000a
            public const int boton_errada = 2131034122;

            // aapt resource value: 0x7f02000b
            public const int boton_examen = 2131034123;

            // aapt resource value: 0x7f02000c
            public const int btn_azul = 2131034124;

            // aapt resource value: 0x7f02000d
            public const int btn_buena = 2131034125;

            // aapt resource value: 0x7f02000e
            public const int btn_correcta = 2131034126;

            // aapt resource value: 0x7f02000f
            public const int btn_custom = 2131034127;

            // aapt resource value: 0x7f020010
            public const int btn_errada = 2131034128;

            // aapt resource value: 0x7f020011
            public const int btn_examen = 2131034129;

            // aapt resource value: 0x7f020012
            public const int btn_gris = 2131034130;

            // aapt resource value: 0x7f020013
            public const int btn_rojo = 2131034131;

            // aapt resource value: 0x7f020014
            public const int btn_verde = 2131034132;

            // aapt resource value: 0x7f020015
            public const int btn_wp = 2131034133;

            // aapt resource value: 0x7f020016
            public const int btn_wp_dis = 2131034134;

            // aapt resource value: 0x7f020017
            public const int btn_wp_pres = 2131034135;

            // aapt resource value: 0x7f020018
            public const int carpeta = 2131034136;

            // aapt resource value: 0x7f020019
            public const int check_on = 2131034137;

            // aapt resource value: 0x7f02001a
            public const int check_on_disable = 2131034138;

            // aapt resource value: 0x7f02001b
            public const int customshape = 2131034139;

            // aapt resource value: 0x7f02001c
            public const int sellebex = 2131034140;

            // aapt resource value: 0x7f02001d
            public const int facebook = 2131034141;

            // aapt resource value: 0x7f02001e
            public const int fondo_azul = 2131034142;

            // aapt resource value: 0x7f02001f
            public const int fondo_clave_inicio = 2131034143;

            // aapt resource value: 0x7f020020
            public const int fondo_naranja = 2131034144;

            // aapt resource value: 0x7f020021
            public const int fondo_titulo = 2131034145;

            // aapt resource value: 0x7f020022
            public const int green_light = 2131034146;

            // aapt resource value: 0x7f020023
            public const int Icon = 2131034147;

            // aapt resource value: 0x7f020024
            public const int IconSmall = 2131034148;

            // aapt resource value: 0x7f020025
            public const int notification_action_background = 2131034149;

            // aapt resource value: 0x7f020026
            public const int notification_bg = 2131034150;

            // aapt resource value: 0x7f020027
            public const int notification_bg_low = 2131034151;

            // aapt resource value: 0x7f020028
            public const int notification_bg_low_normal = 2131034152;

            // aapt resource value: 0x7f020029
            public const int notification_bg_low_pressed = 2131034153;

            // aapt resource value: 0x7f02002a
            public const int notification_bg_normal = 2131034154;

            // aapt resource value: 0x7f02002b
            public const int notification_bg_normal_pressed = 2131034155;

            // aapt resource value: 0x7f02002c
            public const int notification_icon_background = 2131034156;

            // aapt resource value: 0x7f02002d
            public const int notification_template_icon_bg = 2131034157;

            // aapt resource value: 0x7f02002e
            public const int notification_template_icon_low_bg = 2131034158;

            // aapt resource value: 0x7f02002f
            public const int notification_tile_bg = 2131034159;

            // aapt resource value: 0x7f020030
            public const int notify_panel_notification_icon_bg = 2131034160;

            // aapt resource value: 0x7f020031
            public const int nova_smartphone_2_pa = 2131034161;

            // aapt resource value: 0x7f020032
            public const int nova_smartphone_pa = 2131034162;

            // aapt resource value: 0x7f020033
            public const int panoramabackground = 2131034163;

            // aapt resource value: 0x7f020034
            public const int pantalla_clave_inicio = 2131034164;

            // aapt resource value: 0x7f020035
            public const int rectangle_azul = 2131034165;

            // aapt resource value: 0x7f020036
            public const int rectangle_gris = 2131034166;

            // aapt resource value: 0x7f020037
            public const int rectangle_rojo = 2131034167;

            // aapt resource value: 0x7f020038
            public const int rectangle_verde = 2131034168;

            // aapt resource value: 0x7f020039
            public const int red_light = 2131034169;

            // aapt resource value: 0x7f02003a
            public const int share = 2131034170;

            // aapt resource value: 0x7f02003b
            public const int splashscreenimage = 2131034171;

            // aapt resource value: 0x7f02003c
            public const int splashscreenimageland = 2131034172;

            // aapt resource value: 0x7f02003d
            public const int stats = 2131034173;

            // aapt resource value: 0x7f02003e
            public const int tuenti = 2131034174;

            // aapt resource value: 0x7f02003f
            public const int twitter = 2131034175;

            // aapt resource value: 0x7f020040
            public const int yellow_light = 2131034176;

            // aapt resource value: 0x7f020041
            public const int Button5 = 2131034177;

            // aapt resource value: 0x7f020042
            public const int ButtonAcertada = 2131034178;

            // aapt resource value: 0x7f020043
            public const int ButtonFallada = 2131034179;

            // aapt resource value: 0x7f020044
            public const int ButtonRespondida = 2131034180;

            // aapt resource value: 0x7f020045
            public const int ListaApto = 2131034181;

            // aapt resource value: 0x7f020046
            public const int ListaNoApto = 2131034182;

            // aapt resource value: 0x7f020047
            public const int comprar_no = 2131034183;

            // aapt resource value: 0x7f020048
            public const int comprar_ok = 2131034184;

            // aapt resource value: 0x7f020049
            public const int find = 2131034185;

            // aapt resource value: 0x7f02004a
            public const int find2 = 2131034186;
            
            static Drawable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Drawable()
            {
            }
        }

        public partial class Id
        {

            // aapt resource value: 0x7f080000
            public const int Acertadas = 2131099648;

            // aapt resource value: 0x7f080069
            public const int actions = 2131099753;

            // aapt resource value: 0x7f080065
            public const int action_container = 2131099749;

            // aapt resource value: 0x7f080066
            public const int action_divider = 2131099750;

            // aapt resource value: 0x7f080067
            public const int action_image = 2131099751;

            // aapt resource value: 0x7f080068
            public const int action_text = 2131099752;

            // aapt resource value: 0x7f08006a
            public const int @async = 2131099754;

            // aapt resource value: 0x7f080001
            public const int AyuAleatorias = 2131099649;

            // aapt resource value: 0x7f080002
            public const int AyuAyuda = 2131099650;

            // aapt resource value: 0x7f080003
            public const int AyuColeccion = 2131099651;

            // aapt resource value: 0x7f080004
            public const int AyuComprar = 2131099652;

            // aapt resource value: 0x7f080005
            public const int AyuConexion = 2131099653;

            // aapt resource value: 0x7f080006
            public const int AyuDescarga = 2131099654;

            // aapt resource value: 0x7f080007
            public const int AyuErrores = 2131099655;

            // aapt resource value: 0x7f080008
            public const int AyuExamen = 2131099656;

            // aapt resource value: 0x7f080009
            public const int AyuPrueba = 2131099657;

            // aapt resource value: 0x7f08000a
            public const int AyuRegistrar = 2131099658;

            // aapt resource value: 0x7f08000b
            public const int AyuRepaso = 2131099659;

            // aapt resource value: 0x7f08006b
            public const int blocking = 2131099755;

            // aapt resource value: 0x7f08000c
            public const int BtlCompartir = 2131099660;

            // aapt resource value: 0x7f08000d
            public const int BtlEstadistica = 2131099661;

            // aapt resource value: 0x7f08000e
            public const int BtlFacebook = 2131099662;

            // aapt resource value: 0x7f08000f
            public const int BtlTwitter = 2131099663;

            // aapt resource value: 0x7f080010
            public const int BtnAleatorias = 2131099664;

            // aapt resource value: 0x7f080011
            public const int BtnAutoescuela = 2131099665;

            // aapt resource value: 0x7f080012
            public const int BtnAyuda = 2131099666;

            // aapt resource value: 0x7f080013
            public const int BtnAyudaPregunta = 2131099667;

            // aapt resource value: 0x7f080014
            public const int BtnColeccion = 2131099668;

            // aapt resource value: 0x7f080015
            public const int BtnComprar = 2131099669;

            // aapt resource value: 0x7f080016
            public const int BtnContactar = 2131099670;

            // aapt resource value: 0x7f080017
            public const int BtnDescarga = 2131099671;

            // aapt resource value: 0x7f080018
            public const int BtnErrores = 2131099672;

            // aapt resource value: 0x7f080019
            public const int BtnExamen = 2131099673;

            // aapt resource value: 0x7f08001a
            public const int BtnFinalizar = 2131099674;

            // aapt resource value: 0x7f08001b
            public const int BtnIndependiente = 2131099675;

            // aapt resource value: 0x7f08001c
            public const int BtnOnOff = 2131099676;

            // aapt resource value: 0x7f08001d
            public const int BtnPrueba = 2131099677;

            // aapt resource value: 0x7f08001e
            public const int BtnRegistrar = 2131099678;

            // aapt resource value: 0x7f08001f
            public const int BtnRepasar = 2131099679;

            // aapt resource value: 0x7f080020
            public const int BtnRepaso = 2131099680;

            // aapt resource value: 0x7f080021
            public const int BtnResumen = 2131099681;

            // aapt resource value: 0x7f080022
            public const int BtnWeb = 2131099682;

            // aapt resource value: 0x7f080023
            public const int ButtonResp1 = 2131099683;

            // aapt resource value: 0x7f080024
            public const int ButtonResp2 = 2131099684;

            // aapt resource value: 0x7f080025
            public const int ButtonResp3 = 2131099685;

            // aapt resource value: 0x7f080026
            public const int ButtonResp4 = 2131099686;

            // aapt resource value: 0x7f08006c
            public const int chronometer = 2131099756;

            // aapt resource value: 0x7f080027
            public const int EditTextAE = 2131099687;

            // aapt resource value: 0x7f080028
            public const int EditTextPassword = 2131099688;

            // aapt resource value: 0x7f080029
            public const int EditTextPassword2 = 2131099689;

            // aapt resource value: 0x7f08002a
            public const int EditTextUsuario = 2131099690;

            // aapt resource value: 0x7f08002b
            public const int Falladas = 2131099691;

            // aapt resource value: 0x7f08006d
            public const int forever = 2131099757;

            // aapt resource value: 0x7f08002c
            public const int FrameBotones = 2131099692;

            // aapt resource value: 0x7f08002d
            public const int FrameLayout1 = 2131099693;

            // aapt resource value: 0x7f08002e
            public const int FrameLayoutPregunta = 2131099694;

            // aapt resource value: 0x7f08006e
            public const int horizontalScrollViewFondo = 2131099758;

            // aapt resource value: 0x7f08006f
            public const int horizontalScrollViewPrincipal = 2131099759;

            // aapt resource value: 0x7f080070
            public const int horizontalScrollViewTitulo = 2131099760;

            // aapt resource value: 0x7f080071
            public const int icon = 2131099761;

            // aapt resource value: 0x7f080072
            public const int icon_group = 2131099762;

            // aapt resource value: 0x7f080073
            public const int image = 2131099763;

            // aapt resource value: 0x7f08002f
            public const int ImageCompartir = 2131099695;

            // aapt resource value: 0x7f080074
            public const int imageItemPrueba = 2131099764;

            // aapt resource value: 0x7f080077
            public const int imagenFondo = 2131099767;

            // aapt resource value: 0x7f080075
            public const int imagePregunta = 2131099765;

            // aapt resource value: 0x7f080030
            public const int ImageView02 = 2131099696;

            // aapt resource value: 0x7f080031
            public const int ImageView03 = 2131099697;

            // aapt resource value: 0x7f080076
            public const int imageView4 = 2131099766;

            // aapt resource value: 0x7f080032
            public const int ImgOnOff = 2131099698;

            // aapt resource value: 0x7f080078
            public const int info = 2131099768;

            // aapt resource value: 0x7f080079
            public const int italic = 2131099769;

            // aapt resource value: 0x7f080033
            public const int LayClave = 2131099699;

            // aapt resource value: 0x7f08007a
            public const int layoutBotones = 2131099770;

            // aapt resource value: 0x7f080035
            public const int LayoutBotonesPregunta = 2131099701;

            // aapt resource value: 0x7f080036
            public const int LayoutImagen = 2131099702;

            // aapt resource value: 0x7f080037
            public const int LayoutLeyenda = 2131099703;

            // aapt resource value: 0x7f080038
            public const int LayoutPreguntas = 2131099704;

            // aapt resource value: 0x7f080039
            public const int LayoutResp1 = 2131099705;

            // aapt resource value: 0x7f08003a
            public const int LayoutResp2 = 2131099706;

            // aapt resource value: 0x7f08003b
            public const int LayoutResp3 = 2131099707;

            // aapt resource value: 0x7f08003c
            public const int LayoutResp4 = 2131099708;

            // aapt resource value: 0x7f08003d
            public const int LayoutResultado = 2131099709;

            // aapt resource value: 0x7f08003e
            public const int Layout_ayuda = 2131099710;

            // aapt resource value: 0x7f080034
            public const int LayPrincipal = 2131099700;

            // aapt resource value: 0x7f08003f
            public const int Licencia = 2131099711;

            // aapt resource value: 0x7f08007b
            public const int line1 = 2131099771;

            // aapt resource value: 0x7f08007c
            public const int line3 = 2131099772;

            // aapt resource value: 0x7f080040
            public const int LinearLayout01 = 2131099712;

            // aapt resource value: 0x7f08007d
            public const int linearLayout2 = 2131099773;

            // aapt resource value: 0x7f08007e
            public const int linearLayout3 = 2131099774;

            // aapt resource value: 0x7f08007f
            public const int linearLayout4 = 2131099775;

            // aapt resource value: 0x7f080080
            public const int linearLayout5 = 2131099776;

            // aapt resource value: 0x7f080081
            public const int linearLayout6 = 2131099777;

            // aapt resource value: 0x7f080082
            public const int linearLayout7 = 2131099778;

            // aapt resource value: 0x7f080083
            public const int linearLayout8 = 2131099779;

            // aapt resource value: 0x7f080041
            public const int LinearLayoutAcerca = 2131099713;

            // aapt resource value: 0x7f080084
            public const int linearLayoutBotones = 2131099780;

            // aapt resource value: 0x7f080042
            public const int LinearLayoutConfig = 2131099714;

            // aapt resource value: 0x7f080043
            public const int LinearLayoutLicencia = 2131099715;

            // aapt resource value: 0x7f080044
            public const int LinearLayoutPregunta = 2131099716;

            // aapt resource value: 0x7f080085
            public const int linearLayoutPrincipal = 2131099781;

            // aapt resource value: 0x7f080045
            public const int LinearLayout_adview = 2131099717;

            // aapt resource value: 0x7f080086
            public const int listView1 = 2131099782;

            // aapt resource value: 0x7f080046
            public const int MainLayout = 2131099718;

            // aapt resource value: 0x7f080087
            public const int nErrores = 2131099783;

            // aapt resource value: 0x7f080047
            public const int NoContestadas = 2131099719;

            // aapt resource value: 0x7f080088
            public const int normal = 2131099784;

            // aapt resource value: 0x7f080089
            public const int notification_background = 2131099785;

            // aapt resource value: 0x7f08008a
            public const int notification_main_column = 2131099786;

            // aapt resource value: 0x7f08008b
            public const int notification_main_column_container = 2131099787;

            // aapt resource value: 0x7f08008c
            public const int nova_smartphone_pa = 2131099788;

            // aapt resource value: 0x7f08008d
            public const int panoramabackground = 2131099789;

            // aapt resource value: 0x7f08008e
            public const int progressDescarga = 2131099790;

            // aapt resource value: 0x7f080048
            public const int PuntAprobar = 2131099720;

            // aapt resource value: 0x7f080049
            public const int PuntConseguida = 2131099721;

            // aapt resource value: 0x7f08004a
            public const int RelativeLayout_adview = 2131099722;

            // aapt resource value: 0x7f08004b
            public const int Resultado = 2131099723;

            // aapt resource value: 0x7f08008f
            public const int right_icon = 2131099791;

            // aapt resource value: 0x7f080090
            public const int right_side = 2131099792;

            // aapt resource value: 0x7f08004c
            public const int ScrollPreguntas = 2131099724;

            // aapt resource value: 0x7f080091
            public const int scrollView1 = 2131099793;

            // aapt resource value: 0x7f08004d
            public const int TableLayout1 = 2131099725;

            // aapt resource value: 0x7f080092
            public const int tableRow1 = 2131099794;

            // aapt resource value: 0x7f080093
            public const int tableRow2 = 2131099795;

            // aapt resource value: 0x7f080094
            public const int tag_transition_group = 2131099796;

            // aapt resource value: 0x7f08004e
            public const int TamImagen1 = 2131099726;

            // aapt resource value: 0x7f08004f
            public const int TamImagen2 = 2131099727;

            // aapt resource value: 0x7f080050
            public const int TamImagen3 = 2131099728;

            // aapt resource value: 0x7f080051
            public const int TamLetra1 = 2131099729;

            // aapt resource value: 0x7f080052
            public const int TamLetra2 = 2131099730;

            // aapt resource value: 0x7f080053
            public const int TamLetra3 = 2131099731;

            // aapt resource value: 0x7f080095
            public const int text = 2131099797;

            // aapt resource value: 0x7f080096
            public const int text2 = 2131099798;

            // aapt resource value: 0x7f080097
            public const int textItemDescipcion = 2131099799;

            // aapt resource value: 0x7f080098
            public const int textItemPrueba = 2131099800;

            // aapt resource value: 0x7f080099
            public const int textModoConexion = 2131099801;

            // aapt resource value: 0x7f080060
            public const int TextoDescarga = 2131099744;

            // aapt resource value: 0x7f080061
            public const int TextoDescargando = 2131099745;

            // aapt resource value: 0x7f080054
            public const int TextOnOff = 2131099732;

            // aapt resource value: 0x7f080055
            public const int TextViewAE = 2131099733;

            // aapt resource value: 0x7f080056
            public const int TextViewLibro = 2131099734;

            // aapt resource value: 0x7f080057
            public const int TextViewLogin = 2131099735;

            // aapt resource value: 0x7f080058
            public const int TextViewNumPrg = 2131099736;

            // aapt resource value: 0x7f080059
            public const int TextViewPagina = 2131099737;

            // aapt resource value: 0x7f08009a
            public const int textViewPassword = 2131099802;

            // aapt resource value: 0x7f08009b
            public const int textViewPregunta = 2131099803;

            // aapt resource value: 0x7f08005a
            public const int TextViewResp1 = 2131099738;

            // aapt resource value: 0x7f08005b
            public const int TextViewResp2 = 2131099739;

            // aapt resource value: 0x7f08005c
            public const int TextViewResp3 = 2131099740;

            // aapt resource value: 0x7f08005d
            public const int TextViewResp4 = 2131099741;

            // aapt resource value: 0x7f08005e
            public const int TextViewTiempo = 2131099742;

            // aapt resource value: 0x7f08009c
            public const int textViewTitulo = 2131099804;

            // aapt resource value: 0x7f08009d
            public const int textViewTitulo2 = 2131099805;

            // aapt resource value: 0x7f08005f
            public const int TextViewUsuario = 2131099743;

            // aapt resource value: 0x7f080062
            public const int Tiempo = 2131099746;

            // aapt resource value: 0x7f08009e
            public const int time = 2131099806;

            // aapt resource value: 0x7f08009f
            public const int title = 2131099807;

            // aapt resource value: 0x7f080063
            public const int TituloMenu = 2131099747;

            // aapt resource value: 0x7f0800a0
            public const int toast_layout_root = 2131099808;

            // aapt resource value: 0x7f080064
            public const int TxtAcercaDe = 2131099748;

            // aapt resource value: 0x7f0800a1
            public const int webViewAyuda = 2131099809;

            // aapt resource value: 0x7f0800a2
            public const int BtlOnOff = 2131099810;

            // aapt resource value: 0x7f0800a3
            public const int BtnHacerModoExamen = 2131099811;

            // aapt resource value: 0x7f0800a4
            public const int BtnModoAyuda = 2131099812;

            // aapt resource value: 0x7f0800a5
            public const int BtnModoConexion = 2131099813;

            // aapt resource value: 0x7f0800a6
            public const int BtnModoExamen = 2131099814;

            // aapt resource value: 0x7f0800a7
            public const int BtnRespuesta1 = 2131099815;

            // aapt resource value: 0x7f0800a8
            public const int BtnRespuesta2 = 2131099816;

            // aapt resource value: 0x7f0800a9
            public const int BtnRespuesta3 = 2131099817;

            // aapt resource value: 0x7f0800aa
            public const int BtnRespuesta4 = 2131099818;

            // aapt resource value: 0x7f0800ab
            public const int FormMain = 2131099819;

            // aapt resource value: 0x7f0800ac
            public const int FuenteTextoG = 2131099820;

            // aapt resource value: 0x7f0800ad
            public const int FuenteTextoM = 2131099821;

            // aapt resource value: 0x7f0800ae
            public const int FuenteTextoP = 2131099822;

            // aapt resource value: 0x7f0800af
            public const int ImageOnOff = 2131099823;

            // aapt resource value: 0x7f080075
            public const int Imagen0 = 2131099765;

            // aapt resource value: 0x7f0800b0
            public const int LayoutBotones = 2131099824;

            // aapt resource value: 0x7f0800b1
            public const int LayoutPregunta = 2131099825;

            // aapt resource value: 0x7f0800b2
            public const int LayoutRespuesta1 = 2131099826;

            // aapt resource value: 0x7f0800b3
            public const int LayoutRespuesta2 = 2131099827;

            // aapt resource value: 0x7f0800b4
            public const int LayoutRespuesta3 = 2131099828;

            // aapt resource value: 0x7f0800b5
            public const int LayoutRespuesta4 = 2131099829;

            // aapt resource value: 0x7f0800b6
            public const int LayoutRoot2 = 2131099830;

            // aapt resource value: 0x7f0800b7
            public const int LayoutTitulo = 2131099831;

            // aapt resource value: 0x7f0800b8
            public const int ListImageView = 2131099832;

            // aapt resource value: 0x7f0800b9
            public const int ListView1 = 2131099833;

            // aapt resource value: 0x7f0800ba
            public const int Pregunta = 2131099834;

            // aapt resource value: 0x7f0800bb
            public const int Raiz = 2131099835;

            // aapt resource value: 0x7f0800bc
            public const int Respuesta1 = 2131099836;

            // aapt resource value: 0x7f0800bd
            public const int Respuesta2 = 2131099837;

            // aapt resource value: 0x7f0800be
            public const int Respuesta3 = 2131099838;

            // aapt resource value: 0x7f0800bf
            public const int Respuesta4 = 2131099839;

            // aapt resource value: 0x7f0800c0
            public const int ScrollView1 = 2131099840;

            // aapt resource value: 0x7f0800c1
            public const int ScrollViewPregunta = 2131099841;

            // aapt resource value: 0x7f0800c2
            public const int TamanoImageG = 2131099842;

            // aapt resource value: 0x7f0800c3
            public const int TamanoImageM = 2131099843;

            // aapt resource value: 0x7f0800c4
            public const int TamanoImageP = 2131099844;

            // aapt resource value: 0x7f0800c5
            public const int TextView1 = 2131099845;

            // aapt resource value: 0x7f0800c6
            public const int TextView2 = 2131099846;

            // aapt resource value: 0x7f0800c7
            public const int TextViewAcertadas = 2131099847;

            // aapt resource value: 0x7f0800c8
            public const int TextViewConseguidos = 2131099848;

            // aapt resource value: 0x7f0800c9
            public const int TextViewFalladas = 2131099849;

            // aapt resource value: 0x7f0800ca
            public const int TextViewNoContestadas = 2131099850;

            // aapt resource value: 0x7f0800cb
            public const int TextViewPuntuacion = 2131099851;

            // aapt resource value: 0x7f0800cc
            public const int TextViewTexto = 2131099852;

            // aapt resource value: 0x7f0800cd
            public const int TextViewTitulo = 2131099853;

            // aapt resource value: 0x7f0800ce
            public const int TextoDescripcion = 2131099854;

            // aapt resource value: 0x7f0800cf
            public const int TextoNombre = 2131099855;

            // aapt resource value: 0x7f0800d0
            public const int Titulo = 2131099856;

            // aapt resource value: 0x7f0800d1
            public const int TituloPrincipal = 2131099857;

            // aapt resource value: 0x7f0800d2
            public const int TituloSeleccion = 2131099858;

            // aapt resource value: 0x7f0800d3
            public const int TxtPregunta = 2131099859;

            // aapt resource value: 0x7f0800d4
            public const int imagen = 2131099860;

            // aapt resource value: 0x7f0800d5
            public const int lazyFondoPrincipalScrollView = 2131099861;

            // aapt resource value: 0x7f0800d6
            public const int lazyTituloScrollView = 2131099862;

            // aapt resource value: 0x7f0800d7
            public const int listViewPreguntas = 2131099863;

            // aapt resource value: 0x7f0800d8
            public const int nombreevaluacion = 2131099864;

            // aapt resource value: 0x7f0800d9
            public const int softwareList = 2131099865;
            
            static Id()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Id()
            {
            }
        }

        public partial class Integer
        {

            // aapt resource value: 0x7f0a0000
            public const int status_bar_notification_info_maxnum = 2131165184;
            
            static Integer()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Integer()
            {
            }
        }

        public partial class Layout
        {

            // aapt resource value: 0x7f030000
            public const int FormAyuda = 2131230720;

            // aapt resource value: 0x7f030001
            public const int FormBotonesSelector = 2131230721;

            // aapt resource value: 0x7f030002
            public const int FormLogin = 2131230722;

            // aapt resource value: 0x7f030003
            public const int FormLoginCambiarContra = 2131230723;

            // aapt resource value: 0x7f030004
            public const int FormMain = 2131230724;

            // aapt resource value: 0x7f030005
            public const int FormResumen = 2131230725;

            // aapt resource value: 0x7f030006
            public const int FormSeleccionPrueba = 2131230726;

            // aapt resource value: 0x7f030007
            public const int FormSelector = 2131230727;

            // aapt resource value: 0x7f030008
            public const int FormTest = 2131230728;

            // aapt resource value: 0x7f030009
            public const int ItemPrueba = 2131230729;

            // aapt resource value: 0x7f03000a
            public const int ItemSelector = 2131230730;

            // aapt resource value: 0x7f03000b
            public const int ItemSubSelector = 2131230731;

            // aapt resource value: 0x7f03000c
            public const int notification_action = 2131230732;

            // aapt resource value: 0x7f03000d
            public const int notification_action_tombstone = 2131230733;

            // aapt resource value: 0x7f03000e
            public const int notification_template_custom_big = 2131230734;

            // aapt resource value: 0x7f03000f
            public const int notification_template_icon_group = 2131230735;

            // aapt resource value: 0x7f030010
            public const int notification_template_part_chronometer = 2131230736;

            // aapt resource value: 0x7f030011
            public const int notification_template_part_time = 2131230737;

            // aapt resource value: 0x7f030012
            public const int NovaToast = 2131230738;

            // aapt resource value: 0x7f030013
            public const int Ayuda = 2131230739;

            // aapt resource value: 0x7f030014
            public const int ComprarPrueba = 2131230740;

            // aapt resource value: 0x7f030015
            public const int ComprarPruebaItem = 2131230741;

            // aapt resource value: 0x7f030016
            public const int FormSeleccionIdioma = 2131230742;

            // aapt resource value: 0x7f030017
            public const int FormSubSelector = 2131230743;

            // aapt resource value: 0x7f030018
            public const int ListItemTable = 2131230744;

            // aapt resource value: 0x7f030019
            public const int ListItem_Selector = 2131230745;

            // aapt resource value: 0x7f03001a
            public const int Resultado = 2131230746;
            
            static Layout()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Layout()
            {
            }
        }

        public partial class String
        {

            // aapt resource value: 0x7f090000
            public const int ApplicationName = 2131296256;

            // aapt resource value: 0x7f090001
            public const int Hello = 2131296257;

            // aapt resource value: 0x7f090002
            public const int status_bar_notification_info_overflow = 2131296258;
            
            static String()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private String()
            {
            }
        }

        public partial class Style
        {

            // aapt resource value: 0x7f0b0000
            public const int Button = 2131361792;

            // aapt resource value: 0x7f0b0001
            public const int CustomButton = 2131361793;

            // aapt resource value: 0x7f0b0002
            public const int ImageButton = 2131361794;

            // aapt resource value: 0x7f0b0003
            public const int TextAppearance_Compat_Notification = 2131361795;

            // aapt resource value: 0x7f0b0004
            public const int TextAppearance_Compat_Notification_Info = 2131361796;

            // aapt resource value: 0x7f0b0005
            public const int TextAppearance_Compat_Notification_Line2 = 2131361797;

            // aapt resource value: 0x7f0b0006
            public const int TextAppearance_Compat_Notification_Time = 2131361798;

            // aapt resource value: 0x7f0b0007
            public const int TextAppearance_Compat_Notification_Title = 2131361799;

            // aapt resource value: 0x7f0b0008
            public const int Theme_Defecto = 2131361800;

            // aapt resource value: 0x7f0b0009
            public const int Theme_Splash = 2131361801;

            // aapt resource value: 0x7f0b000a
            public const int Widget_Compat_NotificationActionContainer = 2131361802;

            // aapt resource value: 0x7f0b000b
            public const int Widget_Compat_NotificationActionText = 2131361803;
            
            static Style()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Style()
            {
            }
        }

        public partial class Styleable
        {
            public static int[] FontFamily = new int[] {
                        2130771969,
                        2130771970,
                        2130771971,
                        2130771972,
                        2130771973,
                        2130771974};

            public static int[] FontFamilyFont = new int[] {
                        16844082,
                        16844083,
                        16844095,
                        2130771968,
                        2130771975,
                        2130771976};

            // aapt resource value: 0
            public const int FontFamilyFont_android_font = 0;

            // aapt resource value: 2
            public const int FontFamilyFont_android_fontStyle = 2;

            // aapt resource value: 1
            public const int FontFamilyFont_android_fontWeight = 1;

            // aapt resource value: 3
            public const int FontFamilyFont_font = 3;

            // aapt resource value: 4
            public const int FontFamilyFont_fontStyle = 4;

            // aapt resource value: 5
            public const int FontFamilyFont_fontWeight = 5;

            // aapt resource value: 0
            public const int FontFamily_fontProviderAuthority = 0;

            // aapt resource value: 1
            public const int FontFamily_fontProviderCerts = 1;

            // aapt resource value: 2
            public const int FontFamily_fontProviderFetchStrategy = 2;

            // aapt resource value: 3
            public const int FontFamily_fontProviderFetchTimeout = 3;

            // aapt resource value: 4
            public const int FontFamily_fontProviderPackage = 4;

            // aapt resource value: 5
            public const int FontFamily_fontProviderQuery = 5;

            static Styleable()
            {
                global::Android.Runtime.ResourceIdManager.UpdateIdValues();
            }

            private Styleable()
            {
            }
        }
    }
}
#pragma warning restore 1591
