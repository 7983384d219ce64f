#!/usr/bin/env bash
# Builds Backend.slnx, starts ./start.sh, puts files of its own into /Public, runs the parts the
# way their users run them, stops the servers it started and prints "N passed, N failed" last.
set -u
root=$(cd "$(dirname "$0")" && pwd)
cd "$root"
dotnet build Backend.slnx -nologo -v q || exit 1

tmp=$(mktemp -d)
./start.sh > "$tmp/start.log" 2>&1 &
started=$!
export DISPLAY=${DISPLAY:-:99}
share=/Public
cleanup() {
	kill "$started" 2>/dev/null
	wait "$started"
	chattr -i "$share/test-ro.txt" 2>/dev/null
	rm -rf "$tmp" "$share/test-a.txt" "$share/test-b.bin" "$share/test-ro.txt" "$share/test-docs"
}
trap cleanup EXIT

wait_until() {
	for i in $(seq 120); do
		"$@" && return
		sleep 1
	done
}
answers() { [ "$(curl -s -o /dev/null -w '%{http_code}' "http://localhost/$1?wsdl")" = 200 ]; }
listens() { (exec 3<> "/dev/tcp/127.0.0.1/$1") 2>/dev/null; }
for app in Ixronor/service.asmx MyPrimeFactors/PrimeFactors.asmx WebFileShare/WebDirectory.asmx SoapTrace/SoapTraceExample.asmx; do
	wait_until answers $app
done
wait_until listens 8085
wait_until listens 8086

mkdir -p "$share/test-docs"
echo "first test file" > "$share/test-a.txt"
head -c 3000 /dev/urandom > "$share/test-b.bin"
echo "second test file" > "$share/test-docs/b.txt"
touch -d '2021-03-04 05:06:07' "$share/test-b.bin"
echo "read-only test file" > "$share/test-ro.txt"
chmod a-w "$share/test-ro.txt"
# root writes past the mode bits, not past the immutable flag
chattr +i "$share/test-ro.txt" 2>/dev/null

passed=0
failed=0
check() {
	local name=$1
	shift
	if "$@"; then
		passed=$((passed + 1))
		echo "ok   $name"
	else
		failed=$((failed + 1))
		echo "FAIL $name"
	fi
}

# TorteRo -> Ixronor
check "TorteRo MSFT prints the quote of Ixronor" [ "$(mono TorteRo/src/bin/TorteRo.exe MSFT)" = "MSFT = 0" ]

# MonitorRequest through the ProcessMonitor stand-in
order() { mono MonitorRequest/example/bin/MonitorRequestExample.exe "$@"; }
first=$(order 42 3 "1 Billing Street" "9 Shipping Road")
second=$(order 43 1 "2 Billing Street" "8 Shipping Road")
shipped() { echo "$1" | tail -1 | grep -w -e "$(echo "$1" | head -1)" | grep -q -F "$2"; }
two_orders() {
	[ "$(echo "$first" | head -1)" != "$(echo "$second" | head -1)" ] &&
		shipped "$first" "9 Shipping Road" && shipped "$second" "8 Shipping Road"
}
check "MonitorRequest two orders get their own order numbers and shipping lines" two_orders

# soap PATH NAMESPACE METHOD ARGUMENTS: the response to a SOAP 1.1 call of METHOD at http://localhost/PATH
soap() {
	curl -s -m 100 -H 'Content-Type: text/xml; charset=utf-8' -H "SOAPAction: \"$2$3\"" \
		--data "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><$3 xmlns=\"$2\">$4</$3></soap:Body></soap:Envelope>" \
		"http://localhost/$1"
}

# MyPrimeFactors: the rules of GetPrimeFactors over SOAP
factors() {
	soap MyPrimeFactors/PrimeFactors.asmx http://microsoft.com/webservices/ GetPrimeFactors "<n>$1</n>" |
		sed -n 's:.*<GetPrimeFactorsResult>\(.*\)</GetPrimeFactorsResult>.*:\1:p'
}
check "MyPrimeFactors 12 gives 2, 2, 3" [ "$(factors 12)" = "2, 2, 3" ]
check "MyPrimeFactors 13 gives 13" [ "$(factors 13)" = "13" ]
check "MyPrimeFactors 1 and -1 give 1" [ "$(factors 1) $(factors -1)" = "1 1" ]

# A multiple of 100 (0 too) answers once the MessageBox's OK button is clicked.
box_answer() {
	factors "$1" > "$tmp/answer" &
	local call=$! box=""
	for i in $(seq 100); do
		box=$(xdotool search --onlyvisible --name '^MyPrimeFactors Web Service$' 2>/dev/null)
		[ -n "$box" ] && break
		sleep 0.2
	done
	echo "box=${box:+shown} early=$(cat "$tmp/answer")"
	xdotool mousemove --window "$(xdotool search --onlyvisible --name '^OK$' | head -1)" 43 11 click 1
	wait $call
	echo "answer=$(cat "$tmp/answer")"
}
check "MyPrimeFactors 600 shows the MessageBox, then answers once OK is clicked" \
	[ "$(box_answer 600 | tr '\n' ' ')" = "box=shown early= answer=2, 2, 2, 3, 5, 5 " ]
check "MyPrimeFactors 0 gives Error" [ "$(box_answer 0 | tail -1)" = "answer=Error" ]

# SoapFileShare through its remoting host
share_example() { mono SoapFileShare/example/bin/SoapFileShareExample.exe "$@"; }
check "SoapFileShare lists the share's top folder" [ "$(share_example "" | grep -c -x -e test-docs -e test-a.txt)" = 2 ]
check "SoapFileShare lists a subfolder as paths relative to the share" [ "$(share_example test-docs)" = "test-docs/b.txt" ]
check "SoapFileShare refuses .." [ -n "$(share_example .. | grep "lies outside the shared folder")" ]
check "SoapFileShare GetFile is refused without licensing information" \
	[ -n "$(share_example test-docs test-docs/b.txt | grep "licensing information was not included")" ]

# SoapTrace: the example's responses in the trace log
greet() { soap SoapTrace/SoapTraceExample.asmx http://tempuri.org/ Greet "<name>$1</name>" > /dev/null; }
log=/tmp/SoapTrace.log
before=$(cat "$log" 2>/dev/null | wc -l)
greet Ada
greet Bob
entries=$(tail -n +$((before + 1)) "$log" | grep -A1 '^Response Message Received at .*:$' | grep -o '<GreetResult>[^<]*')
check "SoapTrace two calls append two entries, each with its own response" \
	[ "$(echo $entries)" = "<GreetResult>Hello, Ada <GreetResult>Hello, Bob" ]

# WebFileUtil -> WebFileShare
webfile() { mono "$root/WebFileUtil/src/bin/WebFileUtil.exe" "$@"; }
dir=$(webfile DIR)
count=$(find "$share" -maxdepth 1 -type f | wc -l)
check "WebFileUtil DIR lists the share's files and their count" \
	[ "$(echo "$dir" | grep -c -x -e "$share/test-a.txt" -e "$share/test-b.bin") $(echo "$dir" | tail -1)" = "2 $count file(s) in directory." ]
(cd "$tmp" && webfile GET test-b.bin copy.bin)
same_file() { cmp -s "$1" "$2" && [ "$(stat -c %Y "$1")" = "$(stat -c %Y "$2")" ]; }
check "WebFileUtil GET name destination writes the same bytes and last-write time" same_file "$share/test-b.bin" "$tmp/copy.bin"
(cd "$tmp" && webfile GET test-a.txt)
check "WebFileUtil GET name writes the file into the current folder" cmp -s "$share/test-a.txt" "$tmp/test-a.txt"
(cd "$tmp" && webfile GET test-ro.txt 2>/dev/null)
check "WebFileUtil GET of a read-only file" cmp -s "$share/test-ro.txt" "$tmp/test-ro.txt"
usage=$(webfile)
check "WebFileUtil no arguments print the usage and exit 64" [ $? = 64 -a -n "$(echo "$usage" | grep '^Usage:')" ]
check "WebFileUtil an unknown command prints the usage" [ -n "$(webfile PUT test-a.txt | grep '^Usage:')" ]

echo "$passed passed, $failed failed"
[ "$failed" = 0 ]
