#!/bin/sh
# Stand-in for the report engine, documentburster.sh, which the GUI runs as
# "/bin/sh documentburster.sh ARGS" in the program's folder. It bursts, merges and sends
# nothing: it records each job the GUI posts in logs/info.log and keeps a job file in temp/
# while the job "runs", so that every screen can be used and seen to work. As the licence
# server's stand-in it always refuses.
cd "$(dirname "$0")" || exit 1
mkdir -p temp logs

log() {
	echo "$(date '+%Y-%m-%d %H:%M:%S') INFO $*" >> logs/info.log
}

# value TAG FILE SECTION: the text of the <TAG> element in the first <SECTION> of FILE
value() {
	sed -n "/<$3>/,/<\/$3>/{p;/<\/$3>/q;}" "$2" | sed -n "s:.*<$1>\(.*\)</$1>.*:\1:p"
}

# job INPUT TYPE ARGS...: a job file named as StatusUtils reads it, temp/NAME_TYPE_ID.job
job() {
	name=$(basename "$1")
	name=${name%.*}
	type=$2
	shift 2
	file="temp/${name}_${type}_$$.job"
	: > "$file"
	log "$type job $name: $*"
	sleep 2
	rm -f "$file"
	log "$type job $name finished"
}

case "$1" in
	-f)
		case " $* " in
			*" -ta "* | *" -tl "* | *" -tr "*) job "$2" test "$@" ;;
			*) job "$2" burst "$@" ;;
		esac ;;
	-m)
		job "${2%%|*}" merge "$@" ;;
	-p)
		# Runs on while temp/poll.pid exists; deleting the file stops it.
		: > temp/poll.pid
		(
			while [ -f temp/poll.pid ]; do sleep 1; done
			log "polling $2 ended"
		) > /dev/null 2>&1 &
		echo $! > temp/poll.pid
		log "polling $2 started" ;;
	-cec)
		settings=config/burst/settings.xml
		log "test email from $(value fromaddress $settings emailserver) to $(value to $settings emailsettings) through $(value host $settings emailserver):$(value port $settings emailserver) ($settings)" ;;
	-ctec)
		log "test email from $(value fromaddress "$3" qualityassurance) through the Test Email Server $(value host "$3" qualityassurance):$(value port "$3" qualityassurance) ($3)" ;;
	-ctwlc)
		log "test SMS from $3 to $5" ;;
	-al | -cl)
		license=config/burst/internal/license.xml
		if grep -q '<status' "$license"; then
			sed -e 's:<status>[^<]*</status>:<status>invalid</status>:' -e 's:<status */>:<status>invalid</status>:' "$license" > "$license.new"
		else
			sed 's:</license>:<status>invalid</status></license>:' "$license" > "$license.new"
		fi
		mv "$license.new" "$license"
		log "license key $(value key "$license" license): invalid" ;;
	*)
		echo "documentburster.sh: unknown arguments: $*" >&2
		exit 1 ;;
esac
