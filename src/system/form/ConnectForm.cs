/*
 * Shows a "connecting, please wait" screen, either as a form of its own or through the static
 * DrawConnect, which creates and initializes one shared instance on first use and then draws and
 * updates it on every call. Static frame_ and close_ are shared: Init resets both, Update advances
 * frame_ and returns Pop() once close_ is set, and Draw animates trailing dots from frame_.
 */
using System;
using form;
using bririlin.unity.ui;
using bririlin.unity.io;
using main;
using bririlin.unity;
using java.lang;

namespace system.form{
public class ConnectForm : MyFormBase{
	public const int FORMID_CONNECT = 902;

	public ConnectForm() : base(FORMID_CONNECT){
	}

	public override string ToString(){
		return "ConnectForm";
	}

    
	public static int frame_ = 0;
	public static bool close_ = false;


	private static ConnectForm form_ = null;
	public override bool Init(){
      	//ベース呼び出し
        base.Init();

		apdat_  = AppData.GetInstance ();
		canvas_ = Canvas.GetInstance ();
		formMan_= FormManager.GetInstance ();
		// The resource is static, so it is loaded once and reused by later instances.
		if( resConnect_==null ){
			resConnect_ = new ResourceManager( null, null, null, null, null, null, null )
			  .SetRecordNameBits(0);
			resConnect_.Load( Storage.Read( 3, false, "connect.dat"), 3 );
		}
		frame_ = 0;
		close_ = false;
		SetSoftLabel( "", "", null, null );
		return true;
	}

	public override bool Update(){
		base.Update();

		// frame_ stays below int.MaxValue, so adding one cannot overflow, and the modulo wraps it
		// back to 0.
		frame_ = (frame_+1)%int.MaxValue;
		if( close_ )
			return Pop();

		//※sfn-300重要 ここから、
		try{
			JThread.Yield();
			JThread.Sleep( 50 );
		} catch(System.Exception){}

		//※sfn-300重要 ここまで
		return true;
	}

	public override void Draw ( Graphics g ){
		base.Draw( g );

		// Centers a 240 by 240 area and moves it 13 down.
		g.SetOrigin( (view_.GetGameWidth()-240)/2, (view_.GetGameHeight()-240)/2+13 );
		try{
			_draw( g );
		} finally {
			g.SetOrigin( 0, 0 );
		}
	}
	public void _draw ( Graphics g ){
		// Keeps the horizontal centering but drops the vertical offset.
		g.SetOrigin (g.GetOriginX(), 0);
		g.DrawImage (apdat_.resCom_.img[107], 45f, 177f, 0, 0, 150, 80);

		g.SetColor( Graphics.GetColorOfRGB(30,30,30) );
		string str = BririlinText.LT("正在连接,请稍候" );
		// This gives 0 to 3 dots, one more every 4 frames; for example, frame_ 13 gives 13/4=3,
		// and 3%4=3 dots.
		for ( int i = frame_/4%4; i > 0; i-- )
			str += ".";
		g.DrawString( LF(",-20"), str, 90f, 215f, 1 );
	}

	public static void DrawConnect( Graphics g ){
		try{
			if( form_==null ){
				form_ = new ConnectForm();
				form_.Init();
			}
			// Exceptions from drawing or updating are ignored, so a failure never stops the
			// caller.
			form_.Draw( g );
			form_.Update();
		}catch( System.Exception ){
		}
	}
	public override bool Resume(){
		return base.Resume();
	}
	public override bool Finish(){
		return base.Finish();
	}



	public override int GetHashCode(){
		return base.GetHashCode();
	}
	internal static ResourceManager resConnect_ = null;

}
} /*system.form*/
