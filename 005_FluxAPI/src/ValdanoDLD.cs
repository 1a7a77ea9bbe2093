/*
 * Turns a part's bend technology into one XML bend program. The constructor gathers the machine,
 * the part info and a writer from the part, trims the workpiece name and loads a machine template,
 * renaming its two gauges when the machine has a BGName entry. Generate then writes, inside a
 * stylesheet/data block, the PDF attachments, the workpiece, the bend sequence and, on tandem
 * machines with NC pictures, photo notes. Every value goes into the shared XDoc D through small
 * typed helpers that emit an element with unit and value attributes. mDone is shared by the
 * recursive tool-node writer and is reset for each tool setup.
 */
using Flux.Hex;
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Xml.Linq;

namespace Flux.API {
	/// <summary>
	/// Each instance is bound to one part: all machine and part state is gathered in the
	/// constructor, and the output builds up in D.
	/// </summary>
	class ValdanoDLD {
		// Fields -----------------------------
		#region field
		readonly BendTech		mTech;
		readonly PartInfo		mInfo;
		readonly BendMachine	mMC;
		/// <summary>
		/// Supplies the deformation, position, graphics and bump-node content that is inserted here
		/// rather than computed.
		/// </summary>
		readonly DLDWriter		mDLDW;
		/// <summary>
		/// Workpiece name taken from the code file name; written in several sections and used to
		/// pick matching PDF attachments.
		/// </summary>
		readonly string			mWPName;
		/// <summary>
		/// Mounts already written for the current setup. GenToolNode adds to it to write each mount
		/// at most once and to mark mounts absorbed into a combined tool.
		/// </summary>
		readonly HashSet<BendMount> mDone = [];
		/// <summary>
		/// Output document; helpers append at its current position, so blocks must be opened and
		/// closed in order.
		/// </summary>
		readonly XDoc			D = XDoc.Make();

		/// <summary>
		/// Machine template whose GeneralCorrection, BendSequenceSensorData, BendingPreferences and
		/// GaugeConfiguration sections are copied into the bend sequence.
		/// </summary>
		readonly XDoc			mTemplate;
		readonly Part			mPart;
		readonly bool			mIsTandem;
		/// <summary>
		/// Partner machine record, set only when the machine has a TandemID entry; otherwise null.
		/// </summary>
		readonly BendMachine?	mTandemMC;
		/// <summary>
		/// Stays true on non-tandem machines; it picks bend-aid slots 0/1 rather than 2/3.
		/// </summary>
		readonly bool			mLeftMC = true;
		#endregion
		// Stylesheet -----------------------------
		#region stylesheet
		public ValdanoDLD(Part part) {
			mTech		= part.BendTech;
			mInfo		= part.Info;
			mMC			= mTech.Machine;
			// A machine counts as tandem only when its Extra table holds TandemID.
			mIsTandem	= mMC.Extra.ContainsKey("TandemID");
			if (mIsTandem) {
				// The tandem record is looked up by TandemID followed by this machine's instance
				// suffix.
				mTandemMC = BendMachine.Get(mMC.Extra["TandemID"] + mMC.InstanceSuffix);
				// This machine is the left one when its numeric id equals the tandem record's
				// LeftID.
				mLeftMC = mMC.Id.ToInt() == mTandemMC.Extra["LeftID"].ToInt();
			}
			mDLDW		= mTech.GetDLDWriter();
			mPart		= part;
			mWPName		= Path.GetFileName(mInfo.CodeFileName);
			// Example: a code file named prd.ABC.dld becomes ABC after both trims.
			if (mWPName.StartsWith("prd.")) { mWPName = mWPName[4..]; }
			if (mWPName.EndsWithIC(".dld")) { mWPName = mWPName[..^4]; }
			mTemplate = new XDoc(mMC.GetMCDataText("template.dld"));
			var bgname = mMC.Extra.SafeGet("BGName");
			if (!bgname.IsBlank()) {
				List<XElement> gauges = mTemplate.Root.Descendants("OrthogonalGauge").ToList();
				// Renaming needs exactly two OrthogonalGauge elements; gauge 0 and gauge 1 get
				// name and finger reference "<BGName> 0" and "<BGName> 1".
				if (gauges.Count == 2) {
					for (int i = 0; i < 2; ++i) {
						gauges[i].Descendants("GaugeName").          First().SetAttributeValue("value", $"{bgname} {i}");
						gauges[i].Descendants("GaugeFingerReference").First().SetAttributeValue("value", $"{bgname} {i}");
					}
				}
			}
		}
		/// <summary>
		/// Sections inside data come in the order attachments, workpiece, bend sequence, photo
		/// notes. The result is the document text behind a UTF-8 XML declaration, with CRLF line
		/// ends.
		/// </summary>
		public string Generate() {
			string xsl = "http://www.w3.org/1999/xsl/transform";
			string dns = "http://www.delem.com/delem";
			using (D.Block(xsl,"stylesheet")) {
				D.Set("version","1.0").SetNamespace("xsl",xsl).SetNamespace("delem",dns);
				using (D.Block(dns,"data")) {
					GenAttachments();
					GenWorkpiece();
					GenBendSequence();
					// GenBendOp writes PhotoNoteID under the same condition, and those IDs refer
					// to the notes made here, so the two conditions must stay equal.
					if (mIsTandem && mTech.NCPictures) { GenPhotoNote(); }
				}
			}
			return $"<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n{D}\r\n";
		}
		#endregion
		#region methods
		/// <summary>
		/// Writes a WorkpiecePDFNote holding the base64 bytes of each exported PDF attachment.
		/// </summary>
		void GenAttachments() {
			foreach (var att in mInfo.Attachments) {
				if (att.ExportNC && att.File.EndsWithIC(".pdf")) {
					// With more than one attachment, a PDF is kept only when its file name without
					// extension equals the workpiece name. With a single attachment, any exported
					// PDF is kept.
					if ((mInfo.Attachments.Length <= 1) || mWPName.EqualsIC(Path.GetFileNameWithoutExtension(att.File))) {
						using (D.Block("WorkpiecePDFNote")) {
							Text("Version","1.0","WorkpieceName",mWPName);
							Attr("PDFNote","BinaryData",Convert.ToBase64String(att.Data.ToArrayFast()));
						}
					}
				}
			}
		}
		void GenBendOp(BendOp op) {
			// The element name is the first letter of the mapped name plus Axis, so logical X1,
			// mapped to Z1, becomes a ZAxis named Z1. Axes that map to a blank name are skipped.
			void AddAxis(string axisname, double value, double retract, double relative, double speed) {
				string name = MapName(axisname);
				if (name.IsBlank()) return;
				using (D.Block($"{name[0]}Axis")) {
					Text("AxisName",name);
					// On machines where Y1 sits near Y2, the second and third fingers are written
					// as positions relative to another finger; Y1 stays absolute.
					if (axisname[0] == 'Y') { Enum("Positioning",(mMC.BGY1NearY2 && (axisname.EndsWith("2") || axisname.EndsWith("3"))) ? "Relative" : "Absolute"); }
					MM("LinearAxisPosition",value);
					if (!relative.IsNaN()) MM("RelativeAxisPosition",relative);
					MM("AxisCorrection",0);
					MM("AxisRetract",retract);
					// Speed is a ratio to the default, capped at 1 and written as a whole
					// percentage: 0.75 gives 75 and 1.4 gives 100.
					Speed("AxisSpeed",(int)(Math.Min(1,speed) * 100));
				}
			}
			// Machine Extra entries take precedence over the fixed table, and unknown names pass
			// through unchanged: Y1 becomes X1 unless Extra has its own Y1 entry.
			string MapName(string name) {
				return (
					mMC.Extra.TryGetValue(name, out string? value1) ? value1 :
					sGaugeName.TryGetValue(name, out string? value2) ? value2 :
					name
				);
			}
			BendOpSettings bops = op.Settings;
			using (D.Block("BendStep")) {
				Int("RepeatCount",1);
				// Hems write an opening of twice the radius; other bends write 0.
				MM("BendHemOpening",(op.IsHem ? 2 * op.Radius : 0));
				Enum("CorrespondWithDrawing","Yes");
				Enum("ConfirmationBendAccuracyLevel","Medium");
				mDLDW.AddDeformation(D,op);
				if (mIsTandem && mTech.NCPictures) {
					Text("PhotoNoteID","bend"+op.Index);
				}
				if (!op.Comments.IsBlank()) {
					Text("Note",op.Comments);
				}
				using (D.Block("WorkpiecePosition")) {
					Text("StaticComponentName",mDLDW.GetLeewardName(op));
					MM("ZPosition",mDLDW.GetLeftPosition(op));
				}
				// With a single setup the tools are written once in GenBendSequence. Only
				// multi-setup jobs or swivel hems repeat the tool configuration in each step.
				if ((mTech.Setups.Length > 1) || op.UsingSwivelHem) {
					GenBendSetup(op.Setup.Index, op.UsingSwivelHem);
				}
				using (D.Block("Safety")) {
					string method = bops.BendSafetyMethod.ToString();
					int safeMode = 0;
					// Order matters: a BoxGauge method also starts with Box, so the later BoxGauge
					// test must overwrite the Box result. A method that matches no prefix keeps 0.
					if (method.StartsWith("None")) 		safeMode = 2;
					if (method.StartsWith("Box"))		safeMode = 1;
					if (method.StartsWith("BoxGauge"))	safeMode = 8;
					if (method.StartsWith("Gauge"))		safeMode = 7;
					Int("LazerSafeMode",safeMode);
					Real("LazerSafeTrayHeight",op.BoxHeight);
					int stations = (int)op.Settings.FootSwitch;
					// A FootSwitch value of 3 is written as 3; any other value is reduced by one,
					// so 2 becomes 1.
					Int("LazerSafeStations",stations == 3 ? 3 : stations - 1);
					Int("LazerSafeFootSwitches",0);
					Enum("LazerSafeStop",method.EndsWith("Stop") ? "AtMute" : "Never");
				}
				using (D.Block("DeformableSystemState")) {
					double angle = op.IntAngle;
					// Mountain bends are written with a negative angle.
					if (op.IsMountain) angle = -angle;

					Deg("BendAngle",angle);
					double bendDepth = op.DelemBendDepth;
					MM("BendDepth",bendDepth);
					MM("BendDepthMean",bendDepth);
					MM("BendDepthRight",bendDepth);
					MM("BendLength",op.BendLength);

					// Closed and open hems are always Flattening. Otherwise coining gives
					// Bottoming, and an LCB method overrides that with SensorBend.
					bool isFlattening = (op.Method == "ClosedHem") || (op.Method == "OpenHem");
					string bmethod = isFlattening ? "Flattening" : "AirBend";
					if (op.IsZBendCoining || op.IsCoining) bmethod = "Bottoming";
					if (op.Method.StartsWith("LCB")) bmethod = "SensorBend";
					Enum("BendMethod",isFlattening ? "Flattening" : bmethod);

					// Force is capped at the machine tonnage and rounded to one decimal.
					Attr("DeformingForce","KiloNewton",Math.Min(op.BendingForce,mMC.Tonnage).Round(1));
					Attr("HoldTime","Seconds",bops.RamBendDelay);
					using (D.Block("YAxis")) {
						Text("AxisName","Y");
						MM("LinearAxisPosition",0.0);
						MM("AxisRetract",0.0);
						Speed("AxisSpeed",100);
						MM("DecompressionDistance",bops.RamZDecompress);
						Speed("DecompressionSpeed",bops.RamVDecompress);
						MM("Mute",bops.RamZSafety + op.SpringHemDZ);
						// Open height plus 10, less die height, punch height, thickness and the
						// mute distance above; e.g. 500+10-100-80-2-5 gives 323.
						MM("MutePosition",op.Owner.Machine.OpenHeight + 10 - op.DieHeight - op.PunchHeight - mInfo.Thickness - (bops.RamZSafety + op.SpringHemDZ));
						MM("YOpening",op.OpenStrokeTr - op.SpringHemDZ);
						MM("Parallelism",0.0);
						Speed("PressingSpeed",op.BendSpeed);
						Speed("ApproachSpeed",bops.RamVPinch);
						Deg("YAxisCorrectionLeft",0.0);
						Deg("YAxisCorrectionRight",0.0);
					}
				}
				using (D.Block("GaugeSystemState")) {
					Attr("DelayTime","Seconds",bops.BGTransitionDelay);
					// Transitions missing from the table fall back to UpperDeadPoint.
					if (!sBGTransition.TryGetValue(bops.BGTransition,out string? transition)) transition = "UpperDeadPoint";
					Enum("GaugeCode",transition,"WaitForRetract",bops.BGParallelRetract ? "No" : "Yes");
					// T9Axis machines write three independent fingers. On other machines a BGAxis
					// of 9 writes finger 2 as the midpoint of fingers 1 and 2 with zero retract,
					// and takes finger 3 from BGData[1].
					bool isSynchro = mMC.BGSystem == "T9Axis";
					bool mergeXZ = !isSynchro && mMC.Extra.SafeGet("BGAxis") == "9";
					var d1 = op.BGData[0];
					var p1 = d1.Position;
					var d2 = op.BGData[1];
					var p2 = d2.Position;
					var gsd = mMC.Settings.OpDefault;
					// Each scale is the op speed over the machine default speed. Without T9Axis,
					// the third finger reuses the second finger's scale.
					float xscale = bops.BGXSpeed / gsd.BGXSpeed;
					float y1scale = bops.BGY1Speed / gsd.BGY1Speed;
					float y2scale = bops.BGY2Speed / gsd.BGY2Speed;
					float y3scale = isSynchro ? bops.BGY3Speed / gsd.BGY3Speed : y2scale;
					float z1scale = bops.BGZ1Speed / gsd.BGZ1Speed;
					float z2scale = bops.BGZ2Speed / gsd.BGZ2Speed;
					float z3scale = isSynchro ? bops.BGZ3Speed / gsd.BGZ3Speed : z2scale;
					var d3s = op.BGData[1];
					var p3s = d2.Position;
					// Finger 3 data comes from BGData[2] only on T9Axis machines; otherwise it
					// repeats BGData[1].
					if (isSynchro) d3s = op.BGData[2];
					p3s = d3s.Position;

					AddAxis("X1",p1.X,d1.Retraction.X,double.NaN,xscale);
					if (mergeXZ)
						AddAxis("X2",(p1.X + p2.X) / 2.0,0.0,double.NaN,xscale);
					else
						AddAxis("X2",p2.X,d2.Retraction.X,double.NaN,xscale);
					if (isSynchro || mergeXZ)
						AddAxis("X3",p3s.X,d3s.Retraction.X,double.NaN,xscale);

					AddAxis("Y1",p1.Y,d1.Retraction.Y,double.NaN,y1scale);
					// In merged mode, Y2 is the midpoint of Y1 and Y2, less Y1 when Y1 sits near
					// Y2, and it moves at the Y1 speed.
					if (mergeXZ)
						AddAxis("Y2",(p1.Y + p2.Y) / 2.0 - (mMC.BGY1NearY2 ? p1.Y : 0),0.0,double.NaN,y1scale);
					else {
						double inY = p2.Y, outY = d2.Retraction.Y;
						// Finger 2 is written as an offset from finger 1: Y1 at 200 and Y2 at 250
						// give 50. The retraction is offset the same way.
						if (mMC.BGY1NearY2) {
							inY = p2.Y - p1.Y;
							outY = d2.Retraction.Y - d1.Retraction.Y;
						}
						AddAxis("Y2",inY,outY,double.NaN,y2scale);
					}
					if (isSynchro || mergeXZ) {
						double inY = p3s.Y, outY = d3s.Retraction.Y;
						if (mMC.BGY1NearY2) {
							// Finger 3 is measured from finger 1 in merged mode and from finger 2
							// otherwise.
							inY = p3s.Y - (mergeXZ ? p1.Y : p2.Y);
							outY = d3s.Retraction.Y - (mergeXZ ? d1.Retraction.Y : d2.Retraction.Y);
						}
						AddAxis("Y3",inY,outY,double.NaN,y3scale);
					}

					// Z axes also carry a relative position, their height minus the die height.
					AddAxis("Z1",p1.Z,d1.Retraction.Z,p1.Z - op.DieHeight,z1scale);
					if (mergeXZ) {
						AddAxis("Z2",(p1.Z + p2.Z) / 2.0,0.0,p1.Z - op.DieHeight,z1scale);
					} else
						AddAxis("Z2",p2.Z,d2.Retraction.Z,p2.Z - op.DieHeight,z2scale);
					if (isSynchro || mergeXZ)
						AddAxis("Z3",p3s.Z,d3s.Retraction.Z,p3s.Z - op.DieHeight,z3scale);
				}
				if (!op.IAxisPosition.IsZero()) {
					using (D.Block("ToolSetupState")) {
						using (D.Block("IAxis")) {
							Text("AxisName","I");
							MM("LinearAxisPosition",op.IAxisPosition);
							MM("AxisCorrection",0.0);
							MM("AxisRetract",0.0);
							Speed("AxisSpeed",100);
						}
					}
				}
				if (op.ACB != null) GenACBLaserData(op);
				GenOtherAxes(op);
				if (op.BAPos.Any(a => a.Enabled))
					GenBendAids(op);
				if (mMC.HasSwivelHemUnit || mMC.HasSwivelToolUnit)
					GenSwivel(op);
			}
		}
		/// <summary>
		/// Laser data is written only for laser systems and non-air-bend methods; the machine's
		/// HasLCBV2 flag selects the parameter layout.
		/// </summary>
		void GenACBLaserData(BendOp op) {
			if (op.ACB.System != "Laser") return;
			if (op.Method == "AirBend") return;
			if (mMC.Q2.HasLCBV2) {
				GenACBLaserDataV2(op);
			} else {
				GenACBLaserDataV1(op);
			}
		}
		/// <summary>
		/// Writes the LcbNano group. Every position written is the ACB position plus the machine NC
		/// X centre.
		/// </summary>
		void GenACBLaserDataV1(BendOp op) {
			ACBSettings cs = op.ACB;
			double ncxCenter = mMC.NCXCenter;
			using (D.Block("OEMParameters")) {
				using (D.Block("OEMParameterGroup")) {
					Text("OEMGroupName","LcbNano");

					// Sensor Mode
					string sensorMode = "0";
					// Methods not listed keep sensor mode 0.
					switch(op.Method.ToUpper()) {
						case "LCBIDENTIFY": 	sensorMode = "0"; break;
						case "LCBLEARNED":{		sensorMode = "3"; break;}
						case "LCBCORRECTED": 	sensorMode = "1"; break;
					}
					OutputACBLaser("Meth_ModeSensor",sensorMode);

					// In case of "Learned" the reference bend is set manually
					if (sensorMode == "3") OutputACBLaser("Meth_NumRefBnd",(op.ACB.RefBend + 1));
					if (sensorMode == "1") OutputACBLaser("Meth_AngleSprBack",(-op.ACB.SpringbackD));

					// Active points are measurements minus one, clamped to 0..2: 1 gives 0, 3
					// gives 2 and 5 gives 2.
					OutputACBLaser("Meas_NumActvPts",IntExtensions.Clamp(op.ACB.Measurements - 1,0,2));

					// Setting in Tandem Tooling has been made with regard to the first nanoline.
					// Changing from full- to half-table length toggles between using nanolines 1 & 2 and nanolines 3 & 4.
					bool laser_1 = true;
					bool laser_2 = false;
					if (op.Tech.IsHalfTandem) {
						int n = op.Tech.Machine.Q.IdN;
						// Even machine ids keep the lasers in order and odd ids swap them.
						if ((n & 1) == 0) {
							laser_1 = true;
							laser_2 = false;
						} else {
							laser_1 = false;
							laser_2 = true;
						}
					}

					// Pre-Measurement Strategy
					// "Low" can't be used for LCBControlBeginEnd, so "Nominal" will be set
					int prestrat = op.ACB.PrepStrategy;
					if (prestrat == 3) { prestrat = 0; }
					OutputACBLaser("PreBnd_StratLcbSt1",prestrat);
					// Pre-positions are written only for strategy 1 and use ACB position index 5.
					if (prestrat == 1) {
						double posX1 = op.ACB.GetPosition(5,laser_1) + ncxCenter;
						double posX2 = op.ACB.GetPosition(5,laser_2) + ncxCenter;
						OutputACBLaser("PreBnd_PosW1",posX1);
						OutputACBLaser("PreBnd_PosW2",posX2);
					}

					// Measurement Positions
					for (int i = 1; i <= op.ACB.Measurements; ++i) {
						string j = i.ToString();

						// in case of 3 measurements, the second of them has index 2 instead of m.
						if (op.ACB.Measurements == 3 && i == 2 || op.ACB.Measurements == 1) { j = "m"; }
						if (i == 3) { j = "2"; }
						OutputACBLaser($"Meas_Y{j}PosW1",op.ACB.GetPosition(i,laser_1) + ncxCenter);
						OutputACBLaser($"Meas_Y{j}PosW2",op.ACB.GetPosition(i,laser_2) + ncxCenter);
						OutputACBLaser($"Meas_Y{j}Corr",0);
					}

					// Post-Mesurement Strategy
					OutputACBLaser("AftBnd_StratLcbSt1",op.ACB.RmvStrategy);
					// Removal positions use ACB position index 4 and are written only for removal
					// strategy 1.
					if (op.ACB.RmvStrategy == 1) {
						OutputACBLaser("AftBnd_PosW1",op.ACB.GetPosition(4,laser_1) + ncxCenter);
						OutputACBLaser("AftBnd_PosW2",op.ACB.GetPosition(4,laser_2) + ncxCenter);
					}
				}
			}
		}
		/// <summary>
		/// Writes the B36_Main group. Here the two lasers are always front (true) and back (false),
		/// with no half-tandem swap.
		/// </summary>
		void GenACBLaserDataV2(BendOp op) {
			ACBSettings acb = op.ACB;
			double ncxCenter = mMC.NCXCenter;

			bool isCorrected = op.Method.EqualsIC("LCBCORRECTED");
			bool isLearned = op.Method.EqualsIC("LCBLEARNED");
			using (D.Block("OEMParameters")) {
				using (D.Block("OEMParameterGroup")) {
					Text("OEMGroupName","B36_Main");

					// Mode Data Source
					string modeLsrSensor = "3";
					if (isCorrected) {
						modeLsrSensor = "1";
					} else if (isLearned) {
						modeLsrSensor = $"{6 + acb.RefBend}";
					} else if (acb.ACBSpeed) {
						modeLsrSensor = "4";
					}

					OutputACBLaser("Meth_ModeDataSource", modeLsrSensor);

					// The measurement count, clamped to 1..3, drives line correction and, except
					// for learned bends, the active point count.
					int ModeNumMeas = acb.Measurements.Clamp(1,3);
					OutputACBLaser("Meth_ModeBndLineCorr", ModeNumMeas);

					if (!isLearned) {
						OutputACBLaser("Meas_NumActvPts",ModeNumMeas);
					}

					// Measurement Sensor Mode
					OutputACBLaser("Meth_ModeSensor", isLearned ? 1 : 0);

					// Angle Correction
					if (isCorrected) {
						OutputACBLaser("BndOp_AngleSprBack",acb.SpringbackD);
					}

					// Pre strategy maps 0 to 0, 1 to 3, 2 to 2 and anything else to 1. Only mode 3
					// writes positions, from index 5.
					string modeAcbLsrSensor;
					switch (acb.PrepStrategy) {
						case 0: modeAcbLsrSensor = "0"; break;
						case 1: modeAcbLsrSensor = "3"; break;
						case 2: modeAcbLsrSensor = "2"; break;
						default: modeAcbLsrSensor = "1"; break;
					};

					OutputACBLaser("PreBnd_ModeAcbLsrSt1",modeAcbLsrSensor);
					if (modeAcbLsrSensor == "3") {
						OutputACBLaser("PreBnd_PosAcbLsrSt1Ax1", acb.GetPosition(5,true) + ncxCenter);
						OutputACBLaser("PreBnd_PosAcbLsrSt1Ax2", acb.GetPosition(5,false) + ncxCenter);
					}

					// Removal strategy maps 0 to 1, 1 to 3, 2 to 2, 3 to 0 and anything else to 2.
					// Mode 3 writes positions from index 4.
					switch (acb.RmvStrategy) {
						case 0: modeAcbLsrSensor = "1"; break;
						case 1: modeAcbLsrSensor = "3"; break;
						case 2: modeAcbLsrSensor = "2"; break;
						case 3: modeAcbLsrSensor = "0"; break;
						default: modeAcbLsrSensor = "2"; break;
					}

					OutputACBLaser("AftBnd_ModeAcbLsrSt1",modeAcbLsrSensor);
					if (modeAcbLsrSensor == "3") {
						OutputACBLaser("AftBnd_PosAcbLsrSt1Ax1", acb.GetPosition(4,true) + ncxCenter);
						OutputACBLaser("AftBnd_PosAcbLsrSt1Ax2", acb.GetPosition(4,false) + ncxCenter);
					}

					// Measurement Positions
					if (!isLearned) {
						// Corrected bends write three points. Calc keeps the previous values for
						// an index beyond the configured measurements, so with two measurements
						// point 3 repeats point 2.
						var m = isCorrected ? 3 : acb.Measurements;
						double axPosFront = 0;
						double axPosBack = 0;

						void Calc(int index) {
							if (index > acb.Measurements) return;
							axPosFront = acb.GetPosition(index,true) + ncxCenter;
							axPosBack  = acb.GetPosition(index,false) + ncxCenter;
						}

						void Output(string mname) {
							OutputACBLaser("Meas_SensPt" + mname,1);
							OutputACBLaser($"Meas_Pos{mname}Front",axPosFront);
							OutputACBLaser($"Meas_Pos{mname}Back",axPosBack);
						}

						// A single measurement is written as point 3, and the method returns
						// before the loop.
						if (acb.Measurements == 1) {
							Calc(acb.Measurements);
							Output("3");
							return;
						}

						for (int i = 1; i <= m; i++) {
							string mname = i.ToString();

							Calc(i);
							Output(mname);
						}
					}
				}
			}
		}

		/// <summary>
		/// Doubles are rounded to two decimals before being written as text; other values use their
		/// ToString.
		/// </summary>
		void OutputACBLaser(string key, object value) {
			if (value is double vd) value = vd.Round(2);
			using (D.Block("OEMParameter")) {
				Text("OEMParameterName",key);
				Text("OEMParameterValue",value.ToString());
			}
		}
		/// <summary>
		/// Writes the header and copies template sections. Then comes the shared tool setup when
		/// there is only one, then every operation in order.
		/// </summary>
		void GenBendSequence() {
			using (D.Block("BendSequence")) {
				// Without an NCId entry the machine name is 1.
				string machineName = mMC.Extra.SafeGet("NCId") ?? "1";
				Text("Version","1.1","Originator","1","MachineName",machineName,"WorkpieceName",mWPName);
				Enum("BendSequenceType","Unbend","BendSequenceOriginator","Workpiece");
				MM("BlankLength",BlankLength);
				Text("ConnectedProgram","");
				Enum("ProgrammingStyle","Angle","BendStepVisibility","All","ViewDimension","3D","StepMode","Disabled");

				D.Add(mTemplate.Find("GeneralCorrection"));
				D.Add(mTemplate.Find("BendSequenceSensorData"));
				var b = mTemplate.Find("BendingPreferences");
				var e = b.GetXElem("Assignments").GetXElem("PunchLengthTolerance");
				// BendToolShorterBy 1.5 gives -3; when PunchLengthTolerance is absent, nothing is
				// set.
				e?.SetValue("value",-2 * mTech.BendToolShorterBy);
				D.Add(b);
				D.Add(mTemplate.Find("GaugeConfiguration"));

				if (mTech.Setups.Length == 1) {
					GenBendSetup(0);
				}
				foreach (var bop in mTech.Ops) {
					GenBendOp(bop);
				}
			}
		}
		/// <summary>
		/// Writes the lower, then the upper tool group. Only mounts at mount point Z zero start a
		/// tree; other mounts are reached through GenToolNode recursion.
		/// </summary>
		void GenBendSetup(int index, bool usingSwivelHemUnit = false) {
			// Clearing is needed because this can run once per bend step; without it, mounts
			// written in an earlier step would be skipped.
			mDone.Clear();
			var setup = mTech.Setups[index];
			var ms = setup.Mounts.Prioritized(m => !(m.Tool.SplFlavor == BTool.ESplFlavor.HemBlock)).ToList();
			using (D.Block("ToolConfiguration")) {
				for (int iTop = 0; iTop <= 1; ++iTop) {
					bool isUpper = (iTop == 1);
					using (D.Block("ToolGroup")) {
						using (D.Block("ToolConnectionRailReference")) {
							Text("ToolConnectionRailName",(isUpper) ? "upper" : "lower");
						}
						// With a swivel hem unit, the upper group is one fixed 5000 mm punch
						// centred on the table: a 6000 mm table gives position 500.
						if (isUpper && usingSwivelHemUnit) {
							D.Push("ToolTree");
								MM("ToolPosition",(mMC.TableLength - 5000.0) / 2.0);
								Enum("ToolSwapped","Disabled");
								D.Push("ToolHolderReference");
									Text("ToolHolderName","upper");
								D.Pop();
								D.Push("ToolReference");
									Text("ToolName","2626688");
									Enum("ToolType","Punch");
									MM("ToolWidth",5000);
									Enum("ToolHeelType","None");
								D.Pop();
							D.Pop();
							continue;
						}
						foreach (var m in ms.Where(a => a.IsUpper == isUpper && a.MountPt.Z.EQ(0.0)))
							GenToolNode(setup,m,null);
					}
				}
			}
		}
		/// <summary>
		/// Writes a ToolTree per tool piece and recurses into overlapping children. When the mount
		/// and its children form a combined tool name, it writes one node under that name instead,
		/// through a chosen child.
		/// </summary>
		void GenToolNode(BendSetup s, BendMount m, BendMount? parent, string altName = "", double xOrigin = 0.0, int level = 0) {
			// Add returns false for a mount already written, which stops repeats within a setup.
			if (!mDone.Add(m)) return;

			var children = GetChildren(s,m).ToList();
			if (children.Count >= 1) {
				var ch = new List<BendMount>();
				ch.AddRange(children.SConcat(m));

				(string combined, var replaced) = BendMount.CombinedToolName(new(ch),mMC.ToolMap,true);
				if (!combined.IsBlank()) {
					BendMount? entry = null;
					if (replaced.Count != 0) {
						// With replacements, the last child not replaced becomes the entry.
						// Otherwise the last punch or die child is the entry, and other children
						// are marked done.
						entry = children.Except(replaced).Last();
					} else {
						foreach(var c in children) {
							if (c.Tool is BPunch || c.Tool is BDie) {
								entry = c;
							} else {
								mDone.Add(c);
							}
						}
					}
					GenToolNode(s,entry!,m,combined,xOrigin,level);
					return;
				}
			}

			// Pieces are laid out left to right from the mount's left edge. Positions are relative
			// to xOrigin, which children receive as the parent's left edge.
			double left = m.XPosition - m.Length/2;
			// The tool type is the class name without its first letter: BPunch gives Punch.
			string toolType = m.Tool.GetType().Name[1..];
			// A parent or combined mount writes a single node spanning the whole mount length, and
			// the loop stops after its first piece.
			bool foreign = children.Count > 0 || !altName.IsBlank();
			foreach (var p in m.Pieces) {
				double pos = left - xOrigin;
				double len = foreign ? m.Length : p.Length;

				double leftInTable = pos;
				double rightInTable = leftInTable + len;

				// Verify if tool is in-table, as the DXF export is not bounded
				if (mTech.Q.IsHalfTandem) {
					// A 200 mm tool starting at -50 becomes 150 mm at 0; pieces left with no
					// length are skipped.
					if (leftInTable < 0)
						leftInTable = 0;
					double machineLen = mTech.Machine.TableLength;
					if (rightInTable > machineLen)
						rightInTable = machineLen;
					len = rightInTable - leftInTable;
					if (len <= Geo.Epsilon) continue;
				}

				using (D.Block("ToolTree")) {
					MM("ToolPosition",leftInTable);
					// Hem blocks and blades take the parent's flip when the parent can flip. Other
					// children count as flipped when exactly one of parent and child is flipped.
					bool parsFlipped = m.IsFlipped;
					if (parent != null) {
						if ((m.Tool.SplFlavor == BTool.ESplFlavor.HemBlock || m.Tool.IsBlade)) {
							parsFlipped = parent.Tool.CanFlip ? parent.IsFlipped : m.IsFlipped;
						} else {
							parsFlipped = parent.IsFlipped ^ m.IsFlipped;
						}
					}
					Enum("ToolSwapped",parsFlipped ? "Enabled" : "Disabled");
					using (D.Block("ToolHolderReference")) {
						// Root nodes use holder default and nested nodes use holder 0.
						Text("ToolHolderName",level == 0 ? "default" : "0");
					}
					using (D.Block("ToolReference")) {
						string toolname = (m.CodeToolName) switch {
							"EV Adapter Valdano" => "Valdano EV",
							"EV Adapter Amada H40" => "Amada ohne Klemmung",
							"EV Adapter Amada Clamping H40" => "Amada mit Klemmung",
							"EV Adapter EHT H40" => "UW Valdano-EHT",
							"Adapter OW/S Amada TypA H80" => "Amada Typ A",
							"Adapter OW/S Amada TypB H80" => "Amada Typ B",
							"Adapter OW/S LVD H80" => "LVD 80",
							"MF/EHT H40" => "Valdano-EHT",
							_ => m.CodeToolName
						};
						// Each reserved character becomes a space, and a combined name, when
						// given, replaces the result entirely.
						foreach (var c in sReserved) toolname = toolname.Replace(c,' ');
						if (!altName.IsBlank()) toolname = altName;

						Text("ToolName",toolname);
						Enum("ToolType",toolType);
						MM("ToolWidth",len);
						string heel = "None";
						if (p.Kind == BTool.EPiece.RightEar) heel = "Right";
						if (p.Kind == BTool.EPiece.LeftEar) {
							heel = "Left";
							// A left-ear piece becomes Both when a whole-length node's last piece
							// is a right ear.
							if (foreign && m.Pieces.Last().Kind == BTool.EPiece.RightEar) heel = "Both"; // MFERB Hybrid
						}
						Enum("ToolHeelType",heel);
					}
					foreach (var submt in children) GenToolNode(s, submt, m, "", left, level + 1);
				}

				left += p.Length;
				if (foreign) break;
			}
		}
		void GenWorkpiece() {
			using (D.Block("Workpiece")) {
				Text("Version","1.1");
				Text("WorkpieceName",mWPName,"Note",mInfo.Comments);
				MM("WorkpieceThickness",mInfo.Thickness);
				if (mMC.IsValdano) Attr("WriteProtected","Boolean",mTech.Q.Settings.Outputs.BendNCLocked);
				Enum("WorkpieceDimensions","Outside");
				// Drawings are written only with NC pictures on non-tandem machines; tandem
				// machines with pictures get photo notes in Generate.
				if (mTech.NCPictures && !mIsTandem) {
					Enum("DrawingType",mDLDW.Is2DDrawing ? "2D" : "3D");
					if (!mDLDW.Is2DDrawing && mDLDW.IsExtruded) Enum("DrawingSubType","2Dplus");
				} else {
					Enum("DrawingType","NoDrawing");
				}
				Text("VersionCreated","Flux " + Sys.FluxBuild);
				// Creation and modification dates share one timestamp, fixed when BA.Testing is
				// true.
				string now = BA.Testing ? "2000-01-01 00:00:00" : $"{DateTime.Now:yyyy-MM-dd HH:mm:ss}";
				Date("CreationDate",now);
				Date("ModificationDate",now);
				Enum("RadiusProgrammingStyle","UseProgrammed","BendAllowanceProgrammingStyle","UseProgrammed");
				using (D.Block("WorkpieceMaterial")) {
					// Materials missing from the machine map get number 1.
					string materialNumberDLD = mMC.MaterialMap.SafeGet(mTech.Material) ?? "1";
					Text("MaterialNumber",materialNumberDLD,"MaterialName",mTech.Material);
				}
				D.PushElement(mDLDW.GetNCGraphics()).Pop();

				if (mDLDW.HasBumpNodes) {
					foreach (XElement elem in mDLDW.GetBumpNodes()) {
						D.PushElement(elem).Pop();
					}
				}
			}
		}
		/// <summary>
		/// Writes port FD5 as 1 when the step uses the swivel hem or swivel tool, else 0.
		/// </summary>
		void GenSwivel(BendOp op) {
			void AddDigital(string key, double n) {
				Real("PortValue",n);
			}
			D.Push("ModuleIO");
				D.Push("DigitalPort");
					Text("PortName","FD5");
					AddDigital("PortValue",op.UsingSwivelHem || op.UsingSwivelTool ? 1 : 0);
				D.Pop();
			D.Pop();
		}
		void GenBendAids(BendOp op) {
			// Percent of the machine default down speed, at least 1: half the default gives 50,
			// and a tiny speed gives 1.
			int GetSpeedPercent(double speed) => Math.Max(1, (int) (speed / mMC.Settings.OpDefault.BADownSpeed * 100));

			using var OuterScope = new XBlock(D,"PartSupportState");
			var s = op.Settings;
			Percent("PartSupportRetourSpeedPercentage",GetSpeedPercent(s.BADownSpeed));
			Int("PSTMethod",(int)s.BAMethod);
			Deg("PSTSafetyAngle",s.SafetyStopAngle);
			Deg("PSTProductTiltAngle",s.BATiltAngle);
			Percent("PSTProductTiltSpeed",GetSpeedPercent(s.BATiltSpeed));
			MM("PSTProductTiltDecompression",s.BADecompression);

			var bad = mMC.BendAids[0];
			double stAng = s.BAStaticAngle;
			// For bumping with the static-angle method, the angle is spread over the bump steps:
			// step 2 of 4, 90° target and 10° static give 2*(90-10)/4 = 40. Above the bend aid
			// maximum, it falls back to the static angle.
			if (op.IsBumping && s.BAMethod == EBAMethod.StaticAngle) {
				stAng = op.BumpIndex * (op.Q.IntAngle.R2D() - s.BAStaticAngle) / op.ActualBumpSteps;
				if (stAng > bad.MaxAngle) stAng = s.BAStaticAngle;
			}

			Deg("PSTStaticAngle",Math.Round(stAng,3));
			Percent("PSTStaticAngleSpeed",GetSpeedPercent(s.BAStaticSpeed));

			static bool HasAnyBendAidEnabled(BendOp op) {
				return op.BAPos.Any(a => a.Enabled);
			}

			// New ThermaBend uses a different config (probably for the width bend bench)
			if (IsNTBAKind && HasAnyBendAidEnabled(op)) {
				MM("PSTRPositionFront",LBALiftPos(op));
			}

			// Starting at -1 names the first defined bend aid PST and later ones PST1, PST2. Slots
			// whose kind is None do not advance the count.
			int nGroups = -1;
			for (int i = 0; i < mMC.BendAids.Length; i++) {
				// Calculate Array Index for the one that's active on each side
				int aid = mLeftMC ? i : i + 2;
				if (BendAidsDef[aid].Kind != BendAidDef.EKind.None) nGroups++;

				var pos = op.BAPos[aid];
				if (pos.Enabled) {
					AddPartSupportAxis($"PST{(nGroups == 0 ? "" : (object)nGroups)}");
				}
			}

			// On top of normal BAs, TB8000(3000)NT Programming Reference (p.64) mentions
			// the needed launch the R dummy axis. Frankly, it's not needed -- as rdummys
			// are always in table lengths. But we still abide by the programming reference
			if (IsNTBAKind) {
				// Here numbering starts at 4 and increments before use, so the first defined aid
				// becomes PST5, at its Z plus the die height.
				int nGroups2 = 0;
				const int startIndex = 4;
				for (int i = 0; i < mMC.BendAids.Length; i++) {
					// Calculate Array Index for the one that's active on each side
					int aid = mLeftMC ? i : i + 2;
					if (BendAidsDef[aid].Kind != BendAidDef.EKind.None) nGroups2++;

					var pos = op.BAPos[aid];
					if (pos.Enabled) {
						AddPartSupportAxis($"PST{startIndex + nGroups2}",pos.Z + op.DieHeight);
					}
				}

				// Launch the R Dummy
				AddGenericAxis("R","RDummyPST-F",op.DieHeight,0);
			}
		}
		void GenOtherAxes(BendOp op) {
			// Written for present bend aids of a kind other than NT, or for a machine with an SS
			// table.
			if ((HasBendAidLeft || HasBendAidRight) && !IsNTBAKind || mMC.HasSSTable) { // if NT style bend aid, Program Ref p.64 states that R axes are not needed
				using (D.Block("GeneralPurposeState")) {
					if (!IsNTBAKind) {
						// The first present aid is H1; the right aid is H2 only when a left aid
						// also exists.
						if (HasBendAidLeft) AddGenericAxis("R","H1",LBALiftPos(op) + op.DieHeight,LBALiftPos(op));
						if (HasBendAidRight) AddGenericAxis("R",HasBendAidLeft ? "H2" : "H1",RBALiftPos(op) + op.DieHeight,RBALiftPos(op));
					}
					if (mMC.HasSSTable) {
						AddGenericAxis("R","H3",op.SSTablePos.Z,op.SSTablePos.Z - op.DieHeight);
						// A second lift axis H4 repeats the H3 values when more than one lift is
						// configured.
						if (mMC.SSConfig.LiftNCCount > 1) {
							AddGenericAxis("R","H4",op.SSTablePos.Z,op.SSTablePos.Z - op.DieHeight);
						}
					}
				}
			}
		}
		/// <summary>
		/// Writes an axis of the given type with correction and retract zero at full speed.
		/// </summary>
		void AddGenericAxis(string axisType, string name, double pos, double relativePos) {
			using (D.Block($"{axisType}Axis")) {
				Text("AxisName",name);
				MM("RelativeAxisPosition",relativePos);
				MM("LinearAxisPosition",pos);
				MM("AxisCorrection",0);
				MM("AxisRetract",0);
				Speed("AxisSpeed",100);
			}
		}
		/// <summary>
		/// Writes an enabled part-support axis at the given height, with correction and retract
		/// zero.
		/// </summary>
		void AddPartSupportAxis(string name, double pos = 0.0) {
			using (D.Block("PartSupportAxis")) {
				Text("AxisName",name);
				MM("LinearAxisPosition",pos);
				MM("AxisCorrection",0);
				MM("AxisRetract",0);
				Speed("AxisSpeed",100);
				Enum("AxisEnabled","Yes");
			}
		}
		/// <summary>
		/// Each operation gets an 816 by 528 PNG, base64 encoded under ID bend&lt;index&gt;,
		/// matching the PhotoNoteID written in GenBendOp.
		/// </summary>
		void GenPhotoNote() {
			using (D.Block("PhotoNotes")) {
				Text("Version","1.0");
				foreach (var bop in mTech.Ops) {
					using (D.Block("PhotoNote")) {
						Text("PhotoID","bend" + bop.Index);
						var bs = bop.GetImage(816,528,0.0);
						Attr("Image","BinaryData",Convert.ToBase64String(bs.Bitmap.ToPNG()));
					}
				}
			}
		}
		// Calculated properties
		double BlankLength {
			// Only extruded models have a blank length. The part is unfolded, and the outline is
			// measured across the first bend line: a vertical line gives the width, a horizontal
			// one the height, and any other angle rotates the outline first.
			get {
				if (!mPart.Model.Q.IsExtrudedF) return 0.0;
				mPart.UnfoldTo2D(false);
				var pts = mPart.Dwg.Q.Bendlines.First().Pts;
				double a = pts.First().AngleTo(pts.Last());
				var pl = mPart.Dwg.Q.OuterPline;
				if (a.EQ(+Math.PI/2) || a.EQ(-Math.PI/2)) return pl.Bound.Width;
				if (a.EQ(0)          || a.EQ(+Math.PI))   return pl.Bound.Height;
				return pl.Clone().Rotate(-a).Bound.Height;
			}
		} // BlankLength
		/// <summary>
		/// Back-gauge transitions mapped to gauge codes; anything else becomes UpperDeadPoint in
		/// GenBendOp.
		/// </summary>
		static readonly Dictionary<EBGTransition,string> sBGTransition = new() {
			[EBGTransition.Decompression]   = "EndOfRelax",
			[EBGTransition.MutePoint]       = "Mute",
			[EBGTransition.TDCStop]         = "UpperDeadPointStop",
			[EBGTransition.DownButton]      = "UpperDeadPointExternal",
			[EBGTransition.TDC]             = "UpperDeadPoint"
		};
		/// <summary>
		/// Children are mounts on the same rail whose X span overlaps m0. An upper mount skips
		/// mounts with a higher mount point. Adapters take every overlapping mount, and dies take
		/// only hem-block dies.
		/// </summary>
		IEnumerable<BendMount> GetChildren(BendSetup s, BendMount m0) {
			foreach (var m in s.Mounts) {
				if ((m != m0) && (m.IsUpper == m0.IsUpper) && m.XSpan.Overlaps(m0.XSpan)) {
					if (m0.IsUpper && m0.MountPt.Z < m.MountPt.Z) continue;
					if (m0.Tool is BAdapter) yield return m;
					if (m0.Tool is BDie && m.Tool is BDie && m.Tool.SplFlavor == BTool.ESplFlavor.HemBlock) yield return m;
				}
			}
		}
		/// <summary>
		/// Logical gauge names mapped to controller axis names, used when machine Extra has no
		/// override.
		/// </summary>
		static readonly Dictionary<string,string> sGaugeName = new() {
			["X1"] = "Z1",
			["X2"] = "Z2",
			["Y1"] = "X1",
			["Y2"] = "X2",
			["Z1"] = "R1",
			["Z2"] = "R2"
		};
		/// <summary>
		/// Characters replaced with spaces in tool names.
		/// </summary>
		static readonly string sReserved = "\\|\"'?/<>*&";
		/// <summary>
		/// Every value element is written as the key with unit and value attributes.
		/// </summary>
		void Attr(string key, string unit, object value) => D.Push(key).Set("unit",unit).Set("value",value).Pop();
		void Date(string key,string value) => Attr(key,"DateTime",value);
		void Deg(string key,double angle) => Attr(key,"Degrees",angle);
		void Enum(string key,string value) => Attr(key,"Enumeration",value);
		/// <summary>
		/// Arguments are key, value pairs and must come in an even count.
		/// </summary>
		void Enum(params string[] data) {
			for (int i = 0; i < data.Length; i+=2) Enum(data[i],data[i+1]);
		}
		void Int(string key,int n) => Attr(key,"NaturalNumber",n);
		/// <summary>
		/// Millimetres are rounded to three decimals.
		/// </summary>
		void MM(string key,double value) => Attr(key,"MilliMeter",Math.Round(value,3));
		void Real(string key,double value) => Attr(key,"RealNumber",value);
		void Speed(string key,double value) => Attr(key,"MilliMeterPerSecond",value);
		/// <summary>
		/// A null value is written as empty text.
		/// </summary>
		void Text(string key, string? value) => Attr(key,"Text",value ?? "");
		void Text(params string[] data) {
			for (int i = 0; i < data.Length; i+=2) Text(data[i],data[i+1]);
		}
		void Percent(string key,int n) => Attr(key,"Percentage",n);
		// BendAid
		int IndexL => mLeftMC ? 0 : 2;
		int IndexR => mLeftMC ? 1 : 3;
		// BAExists will only be > 0 when they ARE on the panel or if they ARE present
		// Because we're reducing the bend aid panel selector with front/back,
		// we check BAKinds to activate them (see BendAidList for reference, and
		// Data -> BendAids table for actual bend aid kind data)
		bool HasBendAidLeft  => BendAidsDef[IndexL].Kind != BendAidDef.EKind.None;
		bool HasBendAidRight => BendAidsDef[IndexR].Kind != BendAidDef.EKind.None;
		double LBALiftPos(BendOp op) => op.BAPos[IndexL].Z;
		double RBALiftPos(BendOp op) => op.BAPos[IndexR].Z;
		/// <summary>
		/// Bend-aid definitions come from the tandem record when present, otherwise from this
		/// machine.
		/// </summary>
		BendAidDef[] BendAidsDef => (mTandemMC ?? mMC).BendAids;
		/// <summary>
		/// True when any bend-aid definition is of the NT kind, which changes the axes written in
		/// GenBendAids and GenOtherAxes.
		/// </summary>
		bool IsNTBAKind => BendAidsDef.Any(a => a.Kind == BendAidDef.EKind.TB8000_3000NT);
		#endregion
	}
}
