namespace Valroza.CT3.UI.Application
{
    internal static class Revision
    {
        /// <summary>
        /// Compile-time constant, so assemblies that reference it keep the value they were built
        /// with until rebuilt.
        /// </summary>
        internal const int SVN_Revision_Nr = 1421;
    }

    /// <summary>
    /// Values are set explicitly and must stay as they are; gaps or reuse would map a device number
    /// to the wrong type.
    /// </summary>
    internal enum DomainDeviceType
    {
        /// <summary>
        /// Zero, so an unset field reads as an unknown device.
        /// </summary>
        UNKNOWN_DEVICE = 0,
        DOMDEVTYPE_FAN = 1,                       		/*  VENTILATOR          */
        DOMDEVTYPE_HEATER = 2,
        DOMDEVTYPE_COOLER = 3,
        DOMDEVTYPE_TEMPERATURE_SENSOR = 4,          	/*  TEMPERATUR SENSOR   */
        DOMDEVTYPE_SP_SENSOR = 5,                   	/*  Static Pressure     */
        DOMDEVTYPE_COOLPAD = 6,                    		/*  CT3 CoolPad         */
        DOMDEVTYPE_INLET = 7,                      		/*  LUFTKLAPPE          */
        DOMDEVTYPE_RH_SENSOR = 8,
        DOMDEVTYPE_ALARMRELAY = 9,                 	 	/*  Alarmout Relay      */
        DOMDEVTYPE_ANALOGOUT = 10,                 	 	/*  Analog Output       */
        DOMDEVTYPE_VARSPEED = 11,                  	 	/*  VARSPEED            */
        DOMDEVTYPE_BACKUPRELAY = 12,               	 	/*  Backup Relai        */
        DOMDEVTYPE_CLOCKDEVICE = 13,
        DOMDEVTYPE_CLOCKDIMMER = 14,            		/*  DIMMER              */
        DOMDEVTYPE_PULSECOUNTER = 15,                  	/*  Pulse Counter       */
        DOMDEVTYPE_AIRSPEED = 16,                      	/*  Airspeed            */
        DOMDEVTYPE_STATEINPUT = 17,						/*  State-Eingang       */
        DOMDEVTYPE_RUNTIMEINPUT = 18,	                /*  Runtime-Eingang     */
        DOMDEVTYPE_OUTSIDETEMPSENSOR = 19,				/*  Outside Sensor      */
        /// <summary>
        /// Not the highest value: further types follow from 21 on, so this cannot serve as an upper
        /// bound or count.
        /// </summary>
        DOMDEVTYPE_MAXDOMAINDEVICETYPE = 20,			
        DOMDEVTYPE_TUNNELINLET = 21,					
        DOMDEVTYPE_FLUSHFEEDBACK = 22,					
        DOMDEVTYPE_FEEDERWINDOW = 23,					
        DOMDEVTYPE_AUXTEMPERATURE_SENSOR = 24,			/*  Auxiliary sensor    */
        DOMDEVTYPE_RELAY = 25,							/*  Relay               */
        DOMDEVTYPE_SPARETEMPERATURE_SENSOR = 26, 		/*  SpareSensor         */
        DOMDEVTYPE_SCALE = 27,							/*  Scale               */
        DOMDEVTYPE_POT_SENSOR = 28,						/*  POT                 */
        DOMDEVTYPE_MAINCURTAIN = 29,					/*  Main Curtain        */
        DOMDEVTYPE_CO2_SENSOR = 30,						/*  CO2                 */
        DOMDEVTYPE_DRINKERTEMP_SENSOR = 31,				/*  Sensor temp Drinkers*/
        DOMDEVTYPE_DRINKERPRESSURE_SENSOR = 32,			/*  Sensor press Drinkers*/
        DOMDEVTYPE_AIRPRESSURE_SENSOR = 33,  			/*  Airpressure sensor  */
        DOMDEVTYPE_PDS_REGULATOR = 34,  				/*  PDS regulator block */
        DOMDEVTYPE_PDS_FLUSHING = 35,  					/*  PDS flush           */
        DOMDEVTYPE_EGG_ROOM = 36,						/*  Egg room block      */
        DOMDEVTYPE_EGG_ROOM_RH_SENSOR = 37,				/*  Egg room RH sensor  */
        DOMDEVTYPE_EGG_ROOM_TEMP_SENSOR = 38,			/*  Egg room temp sensor*/
        DOMDEVTYPE_LOAD_CELL = 39,						/*  1 cell load  */
        DOMDEVTYPE_MECHANICALSCALE = 40,				/*  Mechanical load cells */
    };
}
