/*
 * The two top-to-bottom writing modes, left-to-right and right-to-left, held as const values in a
 * sealed class.
 */
namespace ibex4.constants {

   //**********************************************************************
	//**
	//** Title:        WritingModes
	//** Description:  Specification writing modes
	//**
	//**********************************************************************
   internal sealed class WritingModes {
      public const string LR_TB   = "lr-tb";
      public const string RL_TB   = "rl-tb";
   }
}
